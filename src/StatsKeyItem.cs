/*
 * Statistics key that follows the same sizing, centre, font size and label layout rules as the
 * typing key but has no animation. Its background colour comes from a gradient sampled at a value
 * from 0 to 1. InitMe lays out the key, and UpdateRate only resamples the gradient.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class StatsKeyItem : MonoBehaviour
    {
        [SerializeField] RectTransform rectKey;
        [SerializeField] Image keyBg;
        [SerializeField] Image keyFrame;
        [SerializeField] Text twoLabel1;
        [SerializeField] Text twoLabel2;
        [SerializeField] Text centerLabel;

        [SerializeField] Color bgDefaultColor;
        [SerializeField] Gradient gradient;

        Color labelDefaultColor;
        Vector3 keyCenter = Vector3.zero;
        public string keyId;
        public void InitMe(string kstyle, KeyType kType, string label1, string label2, string kId, float widthrate, string kchar
            , float x, float y, float stdSize, Color kcolor, Color lcolor, float nor)
        {
            keyId = kId;
            keyFrame.color = kcolor;
            // Here the label colour is separate from the frame colour, and it is kept only for the
            // labels.
            labelDefaultColor = lcolor;
            // The width scales the unit size, and the centre adds half the size to (x, y), as in
            // the typing key.
            float w = stdSize * widthrate;
            rectKey.sizeDelta = new Vector2(w, stdSize);
            rectKey.position = new Vector3(x, y);
            keyCenter.x = x + w / 2f;
            keyCenter.y = y + stdSize / 2f;
            twoLabel2.fontSize = (int)(stdSize * 0.375f);
            twoLabel1.fontSize = (int)(stdSize * 0.4f);
            centerLabel.fontSize = (int)(stdSize * 0.8f);
            twoLabel2.color = labelDefaultColor;
            twoLabel1.color = labelDefaultColor;
            centerLabel.color = labelDefaultColor;
            // nor picks a point on the gradient: 0 gives its start colour and 1 its end colour.
            keyBg.color = gradient.Evaluate(nor);
            // Any type outside these cases keeps the label states from the prefab.
            switch (kType)
            {
                case KeyType.two:
                    centerLabel.gameObject.SetActive(false);
                    twoLabel2.gameObject.SetActive(true);
                    twoLabel1.gameObject.SetActive(true);
                    twoLabel1.text = label1;
                    twoLabel2.text = label2;
                    break;
                case KeyType.rightdown:
                case KeyType.leftdown:
                case KeyType.centerdown:
                    centerLabel.gameObject.SetActive(false);
                    twoLabel2.gameObject.SetActive(true);
                    twoLabel1.gameObject.SetActive(true);
                    twoLabel2.text = " ";
                    twoLabel1.text = label1;
                    break;
                case KeyType.center:
                    twoLabel2.gameObject.SetActive(false);
                    twoLabel1.gameObject.SetActive(false);
                    centerLabel.gameObject.SetActive(true);
                    centerLabel.text = label1;
                    break;
            }
        }
        /// <summary>
        /// Recolours the key only; its position, size and labels stay as InitMe set them.
        /// </summary>
        public void UpdateRate(float nor)
        {
            keyBg.color = gradient.Evaluate(nor);
        }
    }
}

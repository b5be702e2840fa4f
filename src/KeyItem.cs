/*
 * Draws one on-screen keyboard key and plays its visual feedback. InitMe sizes and places the key
 * from a unit size and a width rate, records the key's centre, sets the label font sizes and
 * chooses which labels show based on the key type. The focus and click methods then turn the
 * labels white or back to the InitMe colour and fire Animator triggers. ClearFx restores the
 * colour stored by InitMe, so InitMe must run before any focus call. A touch on the key sends its
 * stored keyId to the system singleton.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace TypingPro
{
    public class KeyItem : MonoBehaviour
    {
        [SerializeField] RectTransform rectKey;
        [SerializeField] Image keyBg;
        [SerializeField] Image keyFrame;
        [SerializeField] Text twoLabel1;
        [SerializeField] Text twoLabel2;
        [SerializeField] Text centerLabel;
        [SerializeField] Animator ani;
        [SerializeField] Color bgDefaultColor;
        [SerializeField] Color bgFocusColor;
        [SerializeField] Color bgFocusExColor;

        /// <summary>
        /// Colour passed to InitMe. ClearFx uses it to undo the white labels that any focus method
        /// sets.
        /// </summary>
        Color labelDefaultColor;
        /// <summary>
        /// Centre of the key, computed in InitMe in the same space as the rect position. It stays
        /// zero until InitMe runs.
        /// </summary>
        Vector3 keyCenter = Vector3.zero;
        /// <summary>
        /// Id the keyboard searches for when it routes effects, and the id sent on touch.
        /// </summary>
        public string keyId;
        public void InitMe(string kstyle, KeyType kType, string label1, string label2, string kId, float widthrate, string kchar
            , float x, float y, float stdSize, Color kcolor)
        {
            keyId = kId;
            labelDefaultColor = kcolor;
            keyFrame.color = kcolor;

            // The width scales the unit size: stdSize 60 with widthrate 1.5 gives a key 90 wide
            // and 60 high.
            float w = stdSize * widthrate;
            rectKey.sizeDelta = new Vector2(w, stdSize);
            rectKey.position = new Vector3(x, y);
            // The centre adds half the size to (x, y). With x 100, y 200 and the 90 by 60 key
            // above, the centre is (145, 230).
            keyCenter.x = x + w / 2f;
            keyCenter.y = y + stdSize / 2f;
            // Font sizes are fractions of the key height, truncated to int. stdSize 60 gives 22,
            // 24 and 48.
            twoLabel2.fontSize = (int)(stdSize * 0.375f);
            twoLabel1.fontSize = (int)(stdSize * 0.4f);
            centerLabel.fontSize = (int)(stdSize * 0.8f);
            twoLabel2.color = kcolor;
            twoLabel1.color = kcolor;
            centerLabel.color = kcolor;
            // Each listed type turns on one label layout: two labels with both texts; a down type
            // with label1 and a blank second label; or a single large centre label. Any other type
            // keeps the active states from the prefab or from an earlier call.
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
            // The trigger is only set while the object is active in the hierarchy, so a hidden
            // keyboard skips this reset.
            if (gameObject.activeInHierarchy)
            {
                ani.SetTrigger("Default");
            }
        }
        public Vector3 GetCenterPos()
        {
            return keyCenter;
        }
        /// <summary>
        /// Result effect for a pressed key that is not the focus key. It plays the right or wrong
        /// animation and leaves the label colours as they are.
        /// </summary>
        public void ClickEndFx(bool isRight)
        {
            if (isRight)
            {
                ani.SetTrigger("ClickRight");
            }
            else
            {
                ani.SetTrigger("ClickWrong");
            }
        }
        /// <summary>
        /// Used when the pressed key is also the focus key. It sets white labels and plays a
        /// combined animation. The Ex variant below differs only in its trigger name.
        /// </summary>
        public void ClickRightAndFocusMe()
        {
            twoLabel1.color = Color.white;
            twoLabel2.color = Color.white;
            centerLabel.color = Color.white;
            ani.SetTrigger("RightAndFocusMe");
        }
        public void ClickRightAndFocusMeEx()
        {
            twoLabel1.color = Color.white;
            twoLabel2.color = Color.white;
            centerLabel.color = Color.white;
            ani.SetTrigger("RightAndFocusMeEx");
        }
        /// <summary>
        /// true highlights the key with white labels and the FocusMe trigger, and false falls back
        /// to ClearFx. This lets callers pass a comparison result for every key.
        /// </summary>
        public void FocusMe(bool val)
        {
            if (val)
            {
                twoLabel1.color = Color.white;
                twoLabel2.color = Color.white;
                centerLabel.color = Color.white;
                ani.SetTrigger("FocusMe");
            }
            else
            {
                ClearFx();
            }
        }
        public void FocusMeEx(bool val)
        {
            if (val)
            {
                twoLabel1.color = Color.white;
                twoLabel2.color = Color.white;
                centerLabel.color = Color.white;
                ani.SetTrigger("FocusMeEx");
            }
            else
            {
                ClearFx();
            }
        }
        /// <summary>
        /// Restores the label colour from InitMe and returns the Animator to Default.
        /// </summary>
        public void ClearFx()
        {
            twoLabel1.color = labelDefaultColor;
            twoLabel2.color = labelDefaultColor;
            centerLabel.color = labelDefaultColor;
            ani.SetTrigger("Default");
        }
        /// <summary>
        /// Touch handler for the virtual keyboard.
        /// </summary>
        public void OnVKeyboardTouch()
        {
            SystemMgr.Singleton.OnVKeyboardTouch(keyId);
        }
    }
}

/*
 * One on-screen key cell that shows a character and reports right or wrong input through its
 * background and frame colors. InitMe sizes the square and its font, and ShowMe resets the colors
 * before activating the key. GetFocusLinePos and GetFocusLineWidth give the point and width for a
 * line drawn just below the key.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class KeyChar : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectMe;
        [SerializeField]
        private TextMeshProUGUI txtChar;
        [SerializeField]
        private Image imgBg;
        [SerializeField]
        private Image imgFrame;

        [SerializeField]
        private Color colorFrameDefault;
        [SerializeField]
        private Color colorRightBg;
        [SerializeField]
        private Color colorRightFrame;
        [SerializeField]
        private Color colorWrongBg;
        [SerializeField]
        private Color colorWrongFrame;
        [SerializeField]
        private Color colorTransparent;


        public void InitMe(float sz)
        {
            rectMe.sizeDelta = new Vector2(sz, sz);
            // The font is half the key's side, so a key of size 80 gets a font size of 40.
            txtChar.fontSize = sz/2f;
        }

        public void ShowMe(string c)
        {
            txtChar.text = c;
            // Each ShowMe clears any right or wrong colors left from the previous character.
            imgBg.color = colorTransparent;
            imgFrame.color = colorFrameDefault;
            gameObject.SetActive(true);
        }

        public void HideMe()
        {
            gameObject.SetActive(false);
        }

        public void InputRight()
        {
            imgBg.color = colorRightBg;
            imgFrame.color = colorRightFrame;
        }

        public void InputWrongFx()
        {
            imgBg.color = colorWrongBg;
            imgFrame.color = colorWrongFrame;

            Debug.Log("InputWrongFx");
        }

        public Vector3 GetFocusLinePos(float spaceVal)
        {
            Vector3 vp = rectMe.position;
            // The offset is in canvas units (half the height plus spaceVal) and is converted with
            // the canvas scaleFactor. For example, height 80, spaceVal 10 and scale 1.5 lower the
            // point by (40 + 10) × 1.5 = 75.
            vp.y -= ((rectMe.rect.height/2f + spaceVal) * GKismet.Singleton.canvas.scaleFactor);

            return vp;
        }

        public float GetFocusLineWidth()
        {
            return rectMe.rect.width;
        }
    }
}

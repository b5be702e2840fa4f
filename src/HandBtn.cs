/*
 * Sizes a square hand-choice button and its inner graphic. Each On* method forwards one HandType
 * value to SystemMgr.SetHandType and keeps no state of its own.
 */
using UnityEngine;

namespace TypingPro
{
    public class HandBtn : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectMe;
        [SerializeField]
        private RectTransform rectBtn;
        [SerializeField]
        private float zoomRate = 0.8f;

        //*** public methods.
        public void InitMe(float stdSz)
        {
            rectMe.sizeDelta = new Vector2(stdSz, stdSz);
            // The inner button is zoomRate times the square's side; for example, stdSz 100 with
            // the default 0.8 gives 80 × 80.
            rectBtn.sizeDelta = new Vector2(stdSz*zoomRate, stdSz*zoomRate);
        }

        public void OnHandLeft()
        {
            SystemMgr.Singleton.SetHandType(HandType.left);
        }

        public void OnHandRight()
        {
            SystemMgr.Singleton.SetHandType(HandType.right);
        }

        public void OnHandBoth()
        {
            SystemMgr.Singleton.SetHandType(HandType.both);
        }

        public void OnHandHide()
        {
            SystemMgr.Singleton.SetHandType(HandType.none);
        }

        public void OnNothing()
        {
            SystemMgr.Singleton.SetHandType(HandType.nothing);
        }


    }
}

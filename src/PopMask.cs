/*
 * Holds at most one PopPanel at a time. PushPanel shows it, plays the mask animation and stops
 * keyboard input, and PopPanel reverses all three. A push while a panel is open is ignored rather
 * than queued, and IsPanel tells whether a given panel is the open one.
 */
using UnityEngine;

namespace TypingPro
{
    public class PopMask : MonoBehaviour
    {
        [SerializeField]
        private Animator ani;

        private PopPanel popPanel = null;

        public void PushPanel(PopPanel pp)
        {
            if (popPanel == null)
            {
                popPanel = pp;
                popPanel.ShowMe();
                ani.SetTrigger("ShowMe");
                SystemMgr.Singleton.StopKeyboardInput(true);
            }
        }

        public void PopPanel()
        {
            if (popPanel != null)
            {
                popPanel.HideMe();
                popPanel = null;
                ani.SetTrigger("HideMe");
                SystemMgr.Singleton.StopKeyboardInput(false);
            }
        }

        public bool IsPanel(PopPanel pp)
        {
            return (popPanel == pp);
        }
    }//end of class.
}

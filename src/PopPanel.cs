/*
 * Base for panels shown by PopMask; ShowMe and HideMe do nothing unless overridden.
 */
using UnityEngine;

namespace TypingPro
{
    public class PopPanel : MonoBehaviour
    {
        public virtual void ShowMe()
        {
        }

        public virtual void HideMe()
        {
        }
    }
}

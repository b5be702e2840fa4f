/*
 * Shows one character and reports its state through the Animator triggers Def, Focus, LostFocus
 * and Wrong. ResetMe activates the box, sets its text and then either focuses it or returns it to
 * Def. HideMe fires Def before deactivating, so the box is back in its default state when it is
 * shown again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class CharBox : MonoBehaviour
    {
        [SerializeField]
        private Text txtChar;
        [SerializeField]
        private Animator ani;

        //*** public methods.
        public void ResetMe(string c, bool isfocus = false)
        {
            gameObject.SetActive(true);
            txtChar.text = c;

            if (isfocus) FocusMe();
            else ani.SetTrigger("Def");
        }

        public void FocusMe()
        {
            ani.SetTrigger("Focus");
        }

        public void LostFocusMe()
        {
            ani.SetTrigger("LostFocus");
        }

        public void SetDefault()
        {
            ani.SetTrigger("Def");
        }

        public void HideMe()
        {
            ani.SetTrigger("Def");
            gameObject.SetActive(false);
        }

        public void WrongFx()
        {
            ani.SetTrigger("Wrong");
        } 
    }
}

/*
 * One life icon created by GLifeCount; InitMe does nothing and DelMe destroys the icon's
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class PlayerHead : MonoBehaviour
    {
        public void InitMe()
        {
            //nothing.
        }

        public void DelMe()
        {
            Destroy(this.gameObject);
        }
    }//end of class.
}

/*
 * Keeps a health bar floating offsetY units above the object it is attached to, and shows a fill
 * fraction set by its owner.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class HPBar : MonoBehaviour
    {

        [SerializeField]
        private Transform attachTrans;  //連接到誰的身上

        [SerializeField]
        private float offsetY=1f;   //高度量

        [SerializeField]
        private Image hpVal;    //值

        //設定HP
        public void SetVal(float val)
        {
            this.hpVal.fillAmount = val;
        }

        //每幀計算
        private void Update()
        {
            if (attachTrans != null)
            {
                this.transform.position = attachTrans.position + Vector3.up * offsetY;
                // Reset every frame so the bar stays upright instead of turning with the target.
                this.transform.rotation = Quaternion.identity;
            }
        }
    }
}

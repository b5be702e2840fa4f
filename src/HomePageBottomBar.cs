/*
 * Shows the home page's two progress pies, star count and points. UpdateMe stores the four values
 * and sets the pie fills, then ChgLan builds the localized label texts from the stored values.
 * Because the values are stored, ChgLan can be called alone to switch language without new data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class HomePageBottomBar : MonoBehaviour
    {
        [SerializeField]
        private Image imgTotalRate; //所有鍵全部累進 累進圓餅
        [SerializeField]
        private Text txtTotalRate;  //所有鍵全部累進% 累進圓餅 的%

        [SerializeField]
        private Image imgLetterRate;    //打過所有key 圓餅
        [SerializeField]
        private Text txtLetterRate; //打過所有key% 圓餅 的%

        [SerializeField]
        private Text txtStars;  //星星數
        [SerializeField]
        private Text txtPts;    //積分數

        //資料
        private float letterRate;
        private float totalRate;
        private int stars;
        private int pts;
        //更新底下basebar
        public void UpdateMe(float lr, float tr, int sn, int pn, TPLanguage tpl)
        {
            // Both rates are fractions from 0 to 1, the same range Image.fillAmount uses.
            this.letterRate = lr;
            this.totalRate = tr;
            this.stars = sn;
            this.pts = pn;

            this.imgTotalRate.fillAmount = this.totalRate;  //更新%數
            this.imgLetterRate.fillAmount = this.letterRate;

            ChgLan(tpl);    //語言
        }

        //語言轉換
        public void ChgLan(TPLanguage tpl)
        {
            // Rounded to a whole percent: 0.456 becomes 46.
            int ttr = Mathf.RoundToInt(this.totalRate * 100f);   //圓餅百分比
            this.txtTotalRate.text = SystemMgr.Singleton.jsonReader.GetStr(36, tpl) +":" + ttr.ToString() + "%";
            int lTr = Mathf.RoundToInt(this.letterRate * 100f);   //圓餅百分比
            this.txtLetterRate.text = SystemMgr.Singleton.jsonReader.GetStr(37, tpl) + ":" + lTr.ToString() + "%";

            this.txtStars.text = SystemMgr.Singleton.jsonReader.GetStr(8, tpl) + ":" + this.stars.ToString();  //星星數字
            this.txtPts.text = SystemMgr.Singleton.jsonReader.GetStr(9, tpl) + ":" + this.pts.ToString();  //積分數字
        }
    }
}

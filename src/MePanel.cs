/*
 * Side panel with volume sliders, two per-key statistics keyboards, avatar selection and upload,
 * and a version label. InitMe sizes the panel from the UI root, computes an off-screen position
 * and an on-screen position, applies the localized texts and the stored volumes, and builds both
 * stats keyboards. ShowMe and HideMe refresh the stats and slide the panel between those two
 * positions with iTween. An avatar upload needs a login, no upload already in progress, and a 10
 * second gap counted from OnUploadAttemptFinished. While the cooldown tip is shown, Update keeps
 * it counting down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class MePanel : PopPanel
    {
        [SerializeField] RectTransform rectMe;
        [SerializeField] Text bgmLabel;
        [SerializeField] Text sfxLabel;
        [SerializeField] Slider bgmSlider;
        [SerializeField] Slider sfxSlider;
        [SerializeField] Text leftDataClearnLabel;
        [SerializeField] Text statsAcc;
        [SerializeField] Text statsTtl;
        [SerializeField] StatsKeyboard statsKeyboardAcc;
        [SerializeField] StatsKeyboard statsKeyboardTtl;
        [SerializeField] VerticalLayoutGroup verticalGroup;

        [SerializeField] AudioSource audioGFloat;
        [SerializeField] AudioSource audioGMonster;
        [SerializeField] Text txtVersion;

        [SerializeField] List<Sprite> spriteHeads = new List<Sprite>();
        [SerializeField] Image imgHead;
        [SerializeField] GameObject btnClearAllData;
        [SerializeField] Text headTips;

        Vector3 posHide;
        Vector3 posShow;

        /// <summary>
        /// Count of taps on the first preset head. clearCnt resets it one second after the last
        /// tap.
        /// </summary>
        int btnClickCnt;
        public void InitMe(TPLanguage tpl)
        {
            float w = GKismet.Singleton.uiRoot.rect.width, h = GKismet.Singleton.uiRoot.rect.height;
            btnClickCnt = 0;
            // The panel is 70 percent of the root width and the root height minus 450.
            rectMe.sizeDelta = new Vector2(w * 0.7f, h - 450f);
            posHide = rectMe.position;
            // Hidden x is the right edge of the screen. Shown x subtracts the panel width in
            // screen pixels: Screen.width 1920, width 600 and scale 1.5 give 1020.
            posHide.x = Screen.width;
            posShow = posHide;
            posShow.x = Screen.width - rectMe.rect.width * GKismet.Singleton.canvas.scaleFactor;
            rectMe.position = posHide;

            bgmLabel.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.BGM, tpl);
            sfxLabel.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.SFX, tpl);
            leftDataClearnLabel.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.ClearLeftData, tpl);

            // Both music sources take the stored music volume. The sliders are set without firing
            // their change callbacks, so initialising does not write the settings back.
            audioGFloat.volume = SystemMgr.Singleton.bgmVolume;
            audioGMonster.volume = SystemMgr.Singleton.bgmVolume;
            bgmSlider.SetValueWithoutNotify(SystemMgr.Singleton.bgmVolume);
            sfxSlider.SetValueWithoutNotify(SystemMgr.Singleton.sfxVolume);

            // Each stats keyboard gets half the panel width minus 50 units.
            statsKeyboardAcc.InitMe(rectMe.rect.width/2f-50f, StatsKeyboardType.acc);
            statsKeyboardTtl.InitMe(rectMe.rect.width/2f - 50f, StatsKeyboardType.ttl);
            // Layout is recomputed after the stats keyboards have resized their containers.
            verticalGroup.CalculateLayoutInputVertical();
            statsAcc.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.AccuracyOfKeys, tpl);
            statsTtl.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.TimesOfPressKeys, tpl);

            txtVersion.text = "TypingPro " + SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.Version, tpl) + " " + Application.version + "(Win)";
        }
        public override void ShowMe()
        {
            base.ShowMe();
            statsKeyboardAcc.UpdateKeyRate();
            statsKeyboardTtl.UpdateKeyRate();
            // Opening drops any running cooldown countdown, and the tip switches back to the
            // avatar hint.
            cooldownTipOn = false;
            RefreshHeadTip();
            SystemMgr.Singleton.PlaySndFx((int)SndFxCId.MePage);
            // Running iTween tweens are stopped before the new slide starts, so opposing moves do
            // not overlap.
            iTween.Stop();
            MoveTo(posShow);
        }
        public override void HideMe()
        {
            SystemMgr.Singleton.PlaySndFx((int)SndFxCId.MePage2);
            iTween.Stop();
            MoveTo(posHide);
            // Cancels a pending reset of the tap counter.
            CancelInvoke("clearCnt");
            base.HideMe();
        }
        /// <summary>
        /// Moves this object to pos over 0.3 seconds with an ease-in curve, then calls OnMoveEnd on
        /// this object.
        /// </summary>
        void MoveTo(Vector3 pos)
        {
            Hashtable ha = new Hashtable();
            ha.Add("position",pos);
            ha.Add("time",0.3f);
            ha.Add("easetype", iTween.EaseType.easeInCirc);
            ha.Add("oncomplete","OnMoveEnd");
            ha.Add("oncompletetarget",gameObject);
            iTween.MoveTo(gameObject,ha);
        }
        void OnMoveEnd()
        {
        }
        /// <summary>
        /// Refreshes every localized label that InitMe set.
        /// </summary>
        public void ChgLan(TPLanguage tpl)
        {
            bgmLabel.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.BGM, tpl);
            sfxLabel.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.SFX, tpl);
            leftDataClearnLabel.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.ClearLeftData, tpl);
            statsAcc.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.AccuracyOfKeys, tpl);
            statsTtl.text = SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.TimesOfPressKeys, tpl);
            txtVersion.text = "TypingPro " + SystemMgr.Singleton.jsonReader.GetStr((int)TxtId.Version, tpl) + " " + Application.version + "(Win)";
        }
        public void OnBGMValChged(float val)
        {
            // Rounds to one decimal (0.46 becomes 0.5), so drags that round to the stored value
            // change nothing.
            val = Mathf.Round(val*10f)/10f;
            if (SystemMgr.Singleton.bgmVolume != val)
            {
                audioGFloat.volume = val;
                audioGMonster.volume = val;
                SystemMgr.Singleton.UpdateBGMVolume(val);
            }
        }
        public void OnSFXValChged(float val)
        {
            // Same rounding as the music slider. Only the stored effects volume is updated.
            val = Mathf.Round(val * 10f) / 10f;
            if (SystemMgr.Singleton.sfxVolume != val)
            {
                SystemMgr.Singleton.UpdateSFXVolume(val);
            }
        }
        /// <summary>
        /// After the data is cleared, both stats keyboards reread the key data so the panel shows
        /// the reset at once.
        /// </summary>
        public void OnLeftHandDataClean()
        {
            SystemMgr.Singleton.PlaySndFx((int)SndFxCId.Submit);
            SystemMgr.Singleton.ClearLeftHandLearningData();
            SystemMgr.Singleton.CleanKeyData();
            statsKeyboardAcc.UpdateKeyRate();
            statsKeyboardTtl.UpdateKeyRate();

        }
        /// <summary>
        /// idx indexes spriteHeads directly. The image changes even without a login, but the preset
        /// is saved only when PIT is non-empty; otherwise a tip says the change will not be kept.
        /// </summary>
        public void OnHeadChg(int idx)
        {
            imgHead.sprite = spriteHeads[idx];
            if (string.IsNullOrEmpty(PubAuth.PubAuthGlobalData.PIT))
            {
                ShowHeadTip("未登录，头像更换不会被保存");
            }
            else
            {
                SystemMgr.Singleton.SetHeadPreset(idx);
            }
            // Each tap on head 0 restarts a one second timer. Ten taps with no gap of one second
            // or more reveal the clear-all-data button, and counting stops once it is visible.
            if (idx == 0 && !btnClearAllData.activeSelf)
            {
                btnClickCnt++;
                CancelInvoke("clearCnt");
                Invoke("clearCnt", 1f);
                if (btnClickCnt == 10)
                {
                    btnClearAllData.SetActive(true);
                }

            }
        }
        void clearCnt()
        {
            btnClickCnt = 0;
        }

        /// <summary>
        /// True while Update should rewrite the cooldown tip each frame.
        /// </summary>
        private bool cooldownTipOn;
        /// <summary>
        /// Starts far in the past so the first upload is never blocked by the cooldown.
        /// </summary>
        private float lastUploadEndTime = -999f;

        /// <summary>
        /// Checks in this order: logged in, no upload running, cooldown over. Each failed check
        /// shows a tip and returns before the image picker opens.
        /// </summary>
        public void OnUploadHeadClick()
        {
            Debug.Log("[Avatar] 点击上传头像");
            SystemMgr.Singleton.PlaySndFx((int)SndFxCId.Submit);

            if (string.IsNullOrEmpty(PubAuth.PubAuthGlobalData.PIT))
            {
                Debug.Log("[Avatar] 未登录（PIT 为空）");
                ShowHeadTip("请先登录后再上传头像");
                return;
            }
            if (SystemMgr.Singleton.isUploadingAvatar)
            {
                Debug.Log("[Avatar] 上一次上传仍在进行中");
                ShowHeadTip("正在上传头像，请稍候…");
                return;
            }

            // Seconds left of the 10 second gap. An attempt that finished at 100 and a click at
            // 104 leave 6.
            float left = 10f - (Time.unscaledTime - lastUploadEndTime);
            if (left > 0f)
            {
                Debug.Log("[Avatar] 冷却中，剩余 " + left.ToString("0.0") + " 秒");
                cooldownTipOn = true;
                ShowHeadTip(CooldownTipText(left));
                return;
            }

            StartCoroutine(UploadHeadRoutine());
        }

        /// <summary>
        /// A null result means no image. An empty err counts as a cancel and shows nothing;
        /// otherwise err is shown. Picked bytes go to the system singleton, and every message from
        /// its callback is shown as a tip.
        /// </summary>
        IEnumerator UploadHeadRoutine()
        {
            string err;
            byte[] bytes = WinImagePicker.PickAndPrepare(out err);
            if (bytes == null)
            {
                Debug.Log("[Avatar] 未选择图片: " + (string.IsNullOrEmpty(err) ? "用户取消" : err));
                if (!string.IsNullOrEmpty(err))
                {
                    ShowHeadTip(err);
                }
                yield break;
            }

            Debug.Log("[Avatar] 已选择图片 " + bytes.Length + " 字节");
            cooldownTipOn = false;
            ShowHeadTip("正在上传头像…");

            SystemMgr.Singleton.UploadAvatar(bytes, msg => ShowHeadTip(msg));
        }

        /// <summary>上传流程结束（成功或失败），开始 10 秒冷却。</summary>
        public void OnUploadAttemptFinished()
        {
            // The cooldown counts from the end of an attempt, not from the click.
            lastUploadEndTime = Time.unscaledTime;
        }

        /// <summary>
        /// CeilToInt rounds up, so 0.2 seconds left shows as 1.
        /// </summary>
        static string CooldownTipText(float left)
        {
            return "两次上传至少间隔 10 秒，请 " + Mathf.CeilToInt(left) + " 秒后再试";
        }

        /// <summary>
        /// Does nothing unless the cooldown tip is on. When time runs out, it switches the tip back
        /// to the avatar hint once and stops.
        /// </summary>
        void Update()
        {
            if (!cooldownTipOn)
            {
                return;
            }
            float left = 10f - (Time.unscaledTime - lastUploadEndTime);
            if (left <= 0f)
            {
                cooldownTipOn = false;
                RefreshHeadTip();
                return;
            }
            ShowHeadTip(CooldownTipText(left));
        }

        /// <summary>
        /// A null sprite keeps the current image, and only the tip changes.
        /// </summary>
        public void ApplyAvatarSprite(Sprite sp, bool fromUpload)
        {
            if (sp != null)
            {
                imgHead.sprite = sp;
            }
            if (fromUpload)
            {
                ShowHeadTip("头像上传成功");
            }
            else
            {
                RefreshHeadTip();
            }
        }

        /// <summary>
        /// The null check allows the tip label to be left unassigned.
        /// </summary>
        public void ShowHeadTip(string msg)
        {
            if (headTips != null)
            {
                headTips.text = msg;
            }
        }

        /// <summary>
        /// Shows a hint when the account has a custom avatar, and otherwise clears the tip.
        /// </summary>
        void RefreshHeadTip()
        {
            ShowHeadTip(SystemMgr.Singleton.HasCustomAvatar ? "当前使用账号头像（点击 + 可更换）" : "");
        }
    }
}

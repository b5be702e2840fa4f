/*
 * Central scene controller, reached through the static Singleton. Start resets the progress
 * fields, loads TypingPro.cfg, then waits for jsonReader to report its final step before loading
 * user lesson data. Only after that does onDataReady show the entry texts and let onEnterApp swap
 * screenObjs[0] for screenObjs[1]. Page, panel and key requests from other components are routed
 * through here, and settings are persisted by a debounced save that writes only when marked dirty.
 * Avatars come from a token that is either "preset:N", resolved to a local sprite, or a URL
 * downloaded through AvatarKit; uploads and preset changes are serialised by flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using PubAuth;
namespace TypingPro
{
    [Serializable]
    public class TKCData
    {
        public string keyId;
        public Sprite tkChar;
        public Sprite tkCharBg;
        /// <summary>
        /// Overwritten in Start by CalculateTextKeyCharWHRate from the tkChar sprite's width
        /// divided by its height. Example: a 60x120 sprite gives 0.5.
        /// </summary>
        [ReadOnly]
        public float whRate = 0.5f; //wid/height; calculate when launch game
    }

    /**
     *  Scene control center
     */
    public class SystemMgr : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance in Awake. Any later instance destroys its own GameObject, so
        /// other scripts reach this object only through this field.
        /// </summary>
        public static SystemMgr Singleton;

        [SerializeField] 
        private SysKeyInput sysKeyInput;

        [SerializeField] 
        private SndFxMgr sndFxMgr;

        public JsonReader jsonReader;
        public UserData userData;

        /// <summary>
        /// When true, onDataReady starts a device login through authDlg once data has loaded.
        /// </summary>
        public bool skipTryAuth = true;

        [HideInInspector]
        public int lessonId = 1;
        /// <summary>
        /// Highest reached lesson. tryUnlockNextLesson raises it, SetFinishedLessonId overwrites
        /// it, and Start and ClearLeftHandLearningData reset it to 1. It is not written to the cfg
        /// file.
        /// </summary>
        [HideInInspector]
        public int lessonIdMax = 1;
        [HideInInspector]
        public int lessonCnt = 1;
        [HideInInspector]
        public int moduleId;

        [SerializeField]
        private TopBar topBar;

        [SerializeField]
        private PageHome pageHome;
        [SerializeField]
        private PageVideo pageVideo;
        [SerializeField]
        private PageTyping pageTyping;

        /// <summary>
        /// Stays false until user data finishes loading; onEnterApp ignores calls until then.
        /// </summary>
        private bool dataReady;

        /// <summary>
        /// Index 0 is the entry screen shown at start and index 1 is the main screen. Several
        /// methods act only while index 1 is active, so the list needs at least two entries.
        /// </summary>
        [SerializeField]
        private List<GameObject> screenObjs = new List<GameObject>();

        public List<string> jsonFilePathWin = new List<string>();
        public List<string> jsonFilePathMac = new List<string>();

        [SerializeField]
        private Text txtEnterTips;
        [SerializeField]
        private Text txtEnterVersion;
        public TPLanguage tpLan;

        

        /// <summary>
        /// Both volumes are restored from cfg and default to 1. SndFxMgr reads sfxVolume each time
        /// an effect plays.
        /// </summary>
        [HideInInspector]
        public float bgmVolume = 1f;
        [HideInInspector]
        public float sfxVolume = 1f;

        [SerializeField]List<TKCData> tkCharDatas = new List<TKCData>();
        
        public VideoSubtitle videoSubtitle = new VideoSubtitle();

        [SerializeField]
        private PopMask popMask;
        [SerializeField]
        private MePanel mePanel;

        /// <summary>
        /// isCfgDirty gates SaveCfg, so nothing is written unless a setter marked a change.
        /// doCfgSave holds the pending delayed save so that a newer request can cancel it.
        /// </summary>
        private bool isCfgDirty;
        private Coroutine doCfgSave;

        [SerializeField]
        private PubAuth.AuthDlg authDlg;

        // “我的”面板服务端头像：avatar 字段是 "preset:N"（N 为下方
        // spriteHeads 的下标）时直接取本地 Sprite；否则当作 URL 下载图片渲染。
        [HideInInspector]
        public int spriteHeadIdx;
        [SerializeField]
        private List<Sprite> spriteHeads = new List<Sprite>();

        // 上传头像的 URL
        [HideInInspector]
        public string serverAvatarUrl;
        // 下载完成后的头像图片
        [HideInInspector]
        public Sprite serverAvatarSprite;
        // 上传头像的状态（同一时刻只允许一次上传）
        [HideInInspector]
        public bool isUploadingAvatar;

        // 当前头像是否为自定义（非预设）头像
        public bool HasCustomAvatar
        {
            get
            {
                // "preset:3" counts as not custom. Any other non-empty token, such as an uploaded
                // image URL, counts as custom.
                string avatar = PubAuthGlobalData.Avatar;
                return !string.IsNullOrEmpty(avatar) && !avatar.StartsWith(PresetTokenPrefix);
            }
        }

        const string PresetTokenPrefix = "preset:";
        /// <summary>
        /// presetSyncing is true while a preset request is in flight. presetQueued holds the latest
        /// preset picked meanwhile, with -1 meaning none.
        /// </summary>
        bool presetSyncing;
        int presetQueued = -1;


        [HideInInspector]
        public int starCnt;
        [HideInInspector]
        public int ptsCnt;

        /// <summary>
        /// Largest right-plus-wrong total over the keys updated since start. It is reset to 0 in
        /// Start and is only ever raised.
        /// </summary>
        [HideInInspector]
        public int keyClickCntMax = 0;

        [SerializeField]
        KeyboardKeys keyboardKeys;

        /// <summary>
        /// Restored from the cfg key "handtype"; SetHandType saves it immediately whenever it
        /// changes.
        /// </summary>
        HandType handType;

        void Awake()
        {
            if (Singleton == null)
            {
                Singleton = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        void Start()
        {
            this.dataReady = false;
            handType = HandType.left;
            // These resets run before LoadCfg. A stored lesson and hand type therefore override
            // them, while lessonIdMax and keyClickCntMax always start fresh.
            lessonId = 1; 
            lessonIdMax = 1;
            keyClickCntMax = 0;


            txtEnterTips.gameObject.SetActive(false);
            txtEnterVersion.gameObject.SetActive(false);
            Application.targetFrameRate = 60;
            screenObjs[0].SetActive(true);
            screenObjs[1].SetActive(false);
            // Must run before anything reads whRate through GetTKCData.
            CalculateTextKeyCharWHRate();

            LoadCfg();
            // The callback fires once per load step. User data is loaded only on the last step
            // (step == cnt), and its completion calls onDataReady.
            jsonReader.loadJsonData(delegate (int step, int cnt, string log)
            {
                Debug.Log(log);
                if (step == cnt)
                {
                    userData.loadData(jsonReader.leftLessonDatas, onDataReady);
                }

            });
        }


        /// <summary>
        /// Each key falls back to a default when it is missing or stored as null. A missing file
        /// resets only the volumes, so tpLan, moduleId, lessonId and handType keep their current
        /// values. Language 1 means Chinese and anything else means English, matching the encoding
        /// SaveCfg writes.
        /// </summary>
        private void LoadCfg()
        {
            CfgReadWrite cfg = CfgReadWrite.LoadFromPersistentPath("TypingPro.cfg");
            if (cfg != null)
            {
                bgmVolume = cfg.HasKey("bgmVol") ? (float)(cfg["bgmVol"] ?? 1f) : 1f;
                sfxVolume = cfg.HasKey("sfxVol") ? (float)(cfg["sfxVol"] ?? 1f) : 1f;
                int lang = cfg.HasKey("language") ? (int)(cfg["language"] ?? 1) : 1;
                moduleId = cfg.HasKey("module") ? (int) (cfg["module"] ?? 0) : 0;

                lessonId = cfg.HasKey("lesson") ? (int) (cfg["lesson"] ?? 1) : 1;
                handType = cfg.HasKey("handtype") ? (HandType) (cfg["handtype"] ?? HandType.left) : HandType.left;
                spriteHeadIdx = cfg.HasKey("headidx") ? (int) (cfg["headidx"] ?? 0) : 0;

                if (lang == 1)
                {
                    tpLan = TPLanguage.cn;
                }
                else
                {
                    tpLan = TPLanguage.en;
                }
            }
            else
            {
                bgmVolume = 1f;
                sfxVolume = 1f;
            }
            // The freshly loaded values match the file, so no save is pending.
            isCfgDirty = false;
        }

        /// <summary>
        /// Rebuilds the whole file from the current fields rather than patching it. Language is
        /// written as 1 for Chinese and 0 otherwise.
        /// </summary>
        private void SaveCfg()
        {
            if (isCfgDirty)
            {
                CfgReadWrite cfg = new CfgReadWrite();
                cfg["bgmVol"] = bgmVolume;
                cfg["sfxVol"] = sfxVolume;
                int lang = 0;
                if(tpLan == TPLanguage.cn){
                    lang = 1;
                }else{
                    lang = 0;
                }
                cfg["language"] = lang;
                cfg["lesson"] = lessonId;
                cfg["module"] = moduleId;
                cfg["handtype"] = (int)handType;
                cfg["headidx"] = spriteHeadIdx;

                cfg.SavePersistenPath("TypingPro.cfg");
                this.isCfgDirty = false;
            }
        }

        /// <summary>
        /// Waits by summing frame deltas. Example: with time 2 at 60 fps, this is about 120 frames.
        /// </summary>
        private IEnumerator DoSaveCfg(float time)
        {
            float dt = 0f;
            while(dt<time)
            {
                dt+=Time.deltaTime;
                yield return null;
            }

            SaveCfg();
        }

        /// <summary>
        /// Debounce: each call marks the config dirty and restarts the countdown, so a burst of
        /// changes is written once. Example: calls at t=0, 1 and 1.5 with time 2 produce a single
        /// write near t=3.5.
        /// </summary>
        public void SaveCfgDelay(float time)
        {
            this.isCfgDirty = true;
            if(null!=this.doCfgSave)
            {
                StopCoroutine(doCfgSave);
            }
            this.doCfgSave = StartCoroutine(DoSaveCfg(time));
        }

        public void UpdateBGMVolume(float val)
        {
            this.bgmVolume = val;
            //update music into cfg..
            SaveCfgDelay(2f);
        }

        /// <summary>
        /// The same value also goes to pageVideo.SetVolume, so the video page follows the effects
        /// volume rather than bgmVolume.
        /// </summary>
        public void UpdateSFXVolume(float val)
        {
            this.sfxVolume = val;
            //update sfx into cfg..
            pageVideo.SetVolume(val);
            SaveCfgDelay(2f);
        }
        
        /// <summary>
        /// Counts a correct press for the key and keeps keyClickCntMax at the highest total seen.
        /// Example: right 5, wrong 3 and max 8 become right 6, total 9 and max 9. The key-data save
        /// is scheduled even when the key id is unknown.
        /// </summary>
        public void AddKeyDataRight(string kid)
        {
            CharKeyboardData ckd = jsonReader.GetKKeyData(kid);
            if(null!=ckd)
            {
                ckd.right_cnt++;

                if (ckd.right_cnt + ckd.wrong_cnt > keyClickCntMax)
                {
                    keyClickCntMax = ckd.right_cnt + ckd.wrong_cnt;
                }
            }
            jsonReader.SaveKeyDataDelay(2f);
            
        }

        /// <summary>
        /// Mirrors AddKeyDataRight for a wrong press; both update the same maximum.
        /// </summary>
        public void AddKeyDataWrong(string kid)
        {
            CharKeyboardData ckd = jsonReader.GetKKeyData(kid);
            if (null != ckd)
            {
                ckd.wrong_cnt++;
                if (ckd.right_cnt + ckd.wrong_cnt > keyClickCntMax)
                {
                    keyClickCntMax = ckd.right_cnt + ckd.wrong_cnt;
                }
            }
            jsonReader.SaveKeyDataDelay(2f);
            
        }

        public void CleanKeyData()
        {
            jsonReader.CleanKeyData();
            
        }

        public void PlaySndFx(int idx, float delay = 0)
        {
            sndFxMgr.PlaySndFx(idx, delay);
        }

        /// <summary>
        /// Stores each sprite's width over its height. Example: a 40x80 sprite gives 0.5.
        /// </summary>
        private void CalculateTextKeyCharWHRate()
        {
            foreach(TKCData tkCharData in this.tkCharDatas)
            {
                tkCharData.whRate = tkCharData.tkChar.rect.width/tkCharData.tkChar.rect.height;
            }
        }

        /// <summary>
        /// Returns the first entry whose keyId matches, or null when none does.
        /// </summary>
        public TKCData GetTKCData(string kId)
        {
            return this.tkCharDatas.Find(item=> item.keyId.Equals(kId));
        }

        /// <summary>
        /// Runs once lessons and user data are loaded. It initialises the top bar and the Me panel,
        /// shows the avatar, and fills the entry texts from jsonReader strings in the current
        /// language.
        /// </summary>
        void onDataReady()
        {
            this.dataReady = true;

            topBar.InitMe();

            mePanel.InitMe(tpLan);

            ApplyServerAvatar();

            txtEnterTips.gameObject.SetActive(true);
            txtEnterVersion.gameObject.SetActive(true);

            txtEnterTips.text = jsonReader.GetStr(39, tpLan);
            // The version label is the localised string, a space, Application.version, and a fixed
            // "(Android)" suffix.
            txtEnterVersion.text = jsonReader.GetStr((int)JsonStrId.version, tpLan) + " " + Application.version + "(Android)";

            if(skipTryAuth){
                authDlg.DoTryDeviceLoginAsync();
            }
        }

        /// <summary>
        /// The main screen must be activated before ShowPageHome is called, because ShowPageHome
        /// does nothing while screenObjs[1] is hidden.
        /// </summary>
        public void onEnterApp()
        {
            if (this.dataReady)
            {
                PlaySndFx((int)SfxId.click_out, 0);
                this.screenObjs[0].SetActive(false);
                this.screenObjs[1].SetActive(true);
                this.ShowPageHome();
            }
        }

        /// <summary>
        /// Does nothing for the current language. Otherwise every page and panel is told, then the
        /// choice is saved after a 2-second debounce.
        /// </summary>
        public void ChgLan(TPLanguage lan)
        {
            if (tpLan != lan)
            {
                tpLan = lan;
                pageHome.ChgLan(tpLan);
                pageVideo.ChgLan(tpLan);
                pageTyping.ChgLan(tpLan);
                topBar.ChgLan(tpLan);
                mePanel.ChgLan(tpLan);
                SaveCfgDelay(2f);
            }
        }

        public void ResetWidget()
        {
        }

        /// <summary>
        /// Forwards to SysKeyInput; the "tilda" and "escape" ids keep working while input is
        /// stopped.
        /// </summary>
        public void StopKeyboardInput(bool val)
        {
            sysKeyInput.StopKeyboardInput(val);
        }
        

        /// <summary>
        /// Works only on the main screen. The same key closes the Me panel when popMask reports it
        /// as its panel, and opens it otherwise.
        /// </summary>
        public void OnShowMePanel()
        {
            if (screenObjs[1].activeSelf)
            {
                PlaySndFx((int)SfxId.click_out, 0);
                //显示MePanel
                if (popMask.IsPanel(mePanel))
                {
                    popMask.PopPanel();
                }
                else
                {
                    popMask.PushPanel(mePanel);
                }
            }
        }

        /// <summary>
        /// Guarded by the main screen, so "escape" on the entry screen has no effect. The home page
        /// is shown with no lesson and the heading type.
        /// </summary>
        public void ShowPageHome()
        {
            if (screenObjs[1].activeSelf)
            {
                pageVideo.HideMe();
                pageTyping.HideMe();
                pageHome.ShowMe(null, LessonType.heading, tpLan);
                topBar.ShowModuleLabel(moduleId, tpLan);
                
            }
        }

        /// <summary>
        /// Null lessons are ignored. Video lessons go to pageVideo, while the typing and game types
        /// share pageTyping, which receives gtype to tell them apart. Any other type only updates
        /// the top bar label.
        /// </summary>
        public void ShowPage(LessonData ldt)
        {
            if (ldt != null)
            {
                topBar.ShowLessonLabel(moduleId, ldt.id, tpLan);
                switch(ldt.gtype)
                {
                    case LessonType.video:
                        pageHome.HideMe();
                        pageTyping.HideMe();
                        pageVideo.ShowMe(ldt, LessonType.video, tpLan);
                        break;
                    case LessonType.keys:
                    case LessonType.learn:
                    case LessonType.review:
                    case LessonType.practice:
                        pageHome.HideMe();
                        pageVideo.HideMe();
                        pageTyping.ShowMe(ldt, ldt.gtype, tpLan);
                        break;
                    case LessonType.balloon:
                    case LessonType.aardvark:
                    case LessonType.monster:
                    case LessonType.bubble:
                        pageHome.HideMe();
                        pageVideo.HideMe();
                        pageTyping.ShowMe(ldt, ldt.gtype, tpLan);    
                        break;   
                }
                
            }
        }

        public LessonData getLessonData(int moduleId, int lessonId)
        {
            return userData.getLessonData(moduleId, lessonId);
        }

        /// <summary>
        /// Checks the lesson after the current one in the current module; a missing lesson counts
        /// as locked.
        /// </summary>
        public bool isNextLessonUnlock()
        {
            LessonData ld = userData.getLessonData(moduleId, lessonId + 1);
            if(null == ld){return false;}
            return ld.unlocked;
        }

        /// <summary>
        /// lessonIdMax only moves up. Example: lessonId 3 and lessonIdMax 3 with a successful
        /// unlock give lessonIdMax 4; if lessonIdMax was already 6, it stays 6.
        /// </summary>
        public bool tryUnlockNextLesson()
        {
            bool can_unlock = userData.setUnlock(moduleId, lessonId + 1);
            if(can_unlock && this.lessonIdMax < lessonId + 1  ){ this.lessonIdMax = lessonId + 1;}
                return can_unlock;
        }
        

        /// <summary>
        /// The home list is refreshed only when the save went through.
        /// </summary>
        public bool SaveUserData()
        {
            bool canSave = userData.TrySaveData(moduleId);
            if(canSave){
                pageHome.UpdateList();
            }

            return canSave;
        }

        /// <summary>
        /// Missing or locked lessons are ignored and leave lessonId unchanged; lessonId is set only
        /// when a page is about to open.
        /// </summary>
        public void OpenLesson(int lid)
        {
            LessonData ld = userData.getLessonData(moduleId, lid);
            if(null != ld && ld.unlocked){
                lessonId = lid;
                ShowPage(ld);
            }
        }

        /// <summary>
        /// Modules 0 to 2 map to jsonReader string ids 4 to 6; any other id yields an empty string.
        /// </summary>
        public string GetModuleLabel(int moduleid, TPLanguage tpl){
            string ml = "";
            switch(moduleid){
                case 0: ml = jsonReader.GetStr(4, tpl); break;
                case 1: ml = jsonReader.GetStr(5, tpl); break;
                case 2: ml = jsonReader.GetStr(6, tpl); break;
            }
            return ml;
        }

        //clean success..
        public void ClearLeftHandLearningData()
        {
            // Resets both lesson counters to 1 before clearing the stored data, then reshows home
            // if the main screen is up.
            lessonIdMax = 1;
            lessonId = 1;
            userData.CleanLeftData();
            ShowPageHome();
        }

        public HandType GetHandType(){
            return this.handType;
        }

        /// <summary>
        /// A sound plays on every call, using one index for nothing and another for a hand. Only a
        /// real change updates the keyboard and saves the cfg, and it does so right away, bypassing
        /// the debounce.
        /// </summary>
        public void SetHandType(HandType ht){
            if(ht == HandType.nothing){
                PlaySndFx(16, 0);
            }else{
                PlaySndFx(15, 0);
            }
            if(handType!=ht){
                handType = ht;
                keyboardKeys.ChgHandType(ht);
                isCfgDirty = true;
                SaveCfg();
            }
        }


        // call by pageHome
        // max
        public void SetFinishedLessonId(int lid)
        {
            // Overwrites lessonIdMax outright, unlike tryUnlockNextLesson, which only raises it.
            lessonIdMax = lid;
        }
        public int GetFinishedLessonId()
        {
            return lessonIdMax;
        }


        // update page home bottom bar
        public void UpdateListBottomBar(float lr, float tr, int sn, int pn)
        {
            pageHome.UpdateBottomBar(lr, tr, sn, pn, tpLan);
        }

        /// <summary>
        /// On-screen key touches take the same route as physical keys, so the stop flag and the
        /// special ids apply to them too.
        /// </summary>
        public void OnVKeyboardTouch(string kid)
        {
            this.sysKeyInput.onKeyInput(kid);
        }

        // ----------------------------------------------------
        // 服务端头像
        // ----------------------------------------------------

        // 数据加载完成后调用：按 PubAuthGlobalData.Avatar 同步显示头像。
        public void ApplyServerAvatar()
        {
            // Uses the token from the login data. Passing fromUpload as false keeps load failures
            // silent.
            ApplyServerAvatar(PubAuthGlobalData.Avatar, false);
        }

        // 按用户的 avatar token 解析并显示头像：
        // preset:N -> 本地 spriteHeads[N]（立即显示）；
        // 其它     -> 当作 url 下载图片（缓存命中则同帧显示）；
        // 无头像   -> 维持默认的本地预设。
        void ApplyServerAvatar(string token, bool fromUpload)
        {
            if (string.IsNullOrEmpty(token)){
                return;
            }
            if (token.StartsWith(PresetTokenPrefix))
            {
                // Example: "preset:2" gives spriteHeads[2]. "preset:x", or an index outside the
                // list, only logs a warning and leaves the current head as it is.
                if (int.TryParse(token.Substring(PresetTokenPrefix.Length), out int idx))
                {
                    Sprite sp = GetHeadSprite(idx);
                    if (sp != null)
                    {
                        // 切回预设头像时清掉上一个自定义头像的遗留状态
                        serverAvatarUrl = "";
                        serverAvatarSprite = null;
                        mePanel.ApplyAvatarSprite(sp, fromUpload);
                        return;
                    }
                }
                Debug.LogWarning($"[Avatar] 未知的预设头像: {token}");
                return;
            }

            // The same URL was already downloaded, so its sprite is reused without another
            // request.
            if (token == serverAvatarUrl && serverAvatarSprite != null)
            {
                // 已经加载过 -> 直接使用
                mePanel.ApplyAvatarSprite(serverAvatarSprite, fromUpload);
                return;
            }

            // Recorded before the download starts, so that a slower earlier request can be
            // recognised as stale.
            serverAvatarUrl = token;
            StartCoroutine(AvatarKit.LoadSpriteCo(token, delegate (Sprite sp)
            {
                // Drops the result if another URL or a preset was applied in the meantime.
                // Example: requesting A then B leaves serverAvatarUrl at B, so A's late sprite is
                // discarded.
                if (token != serverAvatarUrl)
                {
                    return;
                }
                serverAvatarSprite = sp;
                mePanel.ApplyAvatarSprite(sp, fromUpload);
            }, delegate (string err)
            {
                Debug.LogWarning($"[Avatar] load failed: {err}");

                // Ordinary loads fail silently; only a fresh upload tells the user about the
                // failure.
                if(fromUpload){
                    mePanel.ShowHeadTip("头像已上传，但加载显示失败");
                }
            }));
        }

        // MePanel 的图片选择回调：通过这里上传图片；失败时让 MePanel 显示提示。
        public async void UploadAvatar(byte[] image, System.Action<string> onFailed)
        {
            // Only one upload runs at a time. A second call gets an immediate onFailed, and the
            // running upload is left alone.
            if (isUploadingAvatar)
            {
                onFailed?.Invoke("正在上传头像，请稍候…");
                return;
            }

            // Set before the try, so the finally block always clears it, whatever the outcome.
            isUploadingAvatar = true;
            try
            {
                Debug.Log($"[Avatar] 上传开始: {image.Length} 字节");
                var result = await authDlg.UploadAvatarAsync(image);
                if (result != null && result.IsAvatarOk)
                {
                    Debug.Log($"[Avatar] 上传成功: {result.avatar}");
                    // The global token is updated before display, so HasCustomAvatar and later
                    // ApplyServerAvatar calls see the new value.
                    PubAuthGlobalData.Avatar = result.avatar;
                    ApplyServerAvatar(result.avatar, true);
                }
                else
                {
                    Debug.LogWarning($"[Avatar] 上传被拒绝: {(result != null ? result.msg : "无响应")}");
                    // Prefers the server's message, falling back to a generic one when there is no
                    // message or no response.
                    onFailed?.Invoke(result != null && !string.IsNullOrEmpty(result.msg) ? result.msg : "头像上传失败");
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning($"[Avatar] 上传异常: {e.Message}");
                onFailed?.Invoke("头像上传失败: " + e.Message);
            }
            finally
            {
                isUploadingAvatar = false;
                // MePanel is told the attempt ended on success, rejection and exception alike.
                mePanel.OnUploadAttemptFinished();
            }
        }

        // MePanel 选了预设头像： 保存 avatar 到服务器
        // 只有记录在头像 URL 里，刷新后才能记得正确的头像
        public void SetHeadPreset(int idx)
        {
            // An empty PIT means the user is not logged in. The choice is not sent, and a tip says
            // it won't be saved.
            if (string.IsNullOrEmpty(PubAuthGlobalData.PIT))
            {
                mePanel.ShowHeadTip("未登录，头像更换不会被保存");
                return;
            }
            // Skips a request for the preset already stored, but only when nothing is in flight,
            // since a pending request can still change the stored value.
            if (!presetSyncing && PubAuthGlobalData.Avatar == PresetTokenPrefix + idx)
            {
                return;
            }
            // The latest pick wins. Example: choosing 2, then 5 and 7 while 2 is in flight leaves
            // only 7 queued.
            if (presetSyncing)
            {
                // 同一时刻只能 POST 一个预设头像，只保存最后改变的那一个
                presetQueued = idx;
                return;
            }
            DoSetHeadPreset(idx);
        }

        /// <summary>
        /// Sends one preset. On success, the stored token becomes the server's value, or
        /// "preset:idx" if the server returned none. Cached URL avatar state is cleared, so a late
        /// URL download is discarded.
        /// </summary>
        private async void DoSetHeadPreset(int idx)
        {
            presetSyncing = true;
            string errTip = null;
            try
            {
                var result = await authDlg.SetAvatarPresetAsync(idx);
                if (result != null && result.IsAvatarOk)
                {
                    Debug.Log($"[Avatar] 预设头像已保存: {result.avatar}");
                    PubAuthGlobalData.Avatar = string.IsNullOrEmpty(result.avatar) ? PresetTokenPrefix + idx : result.avatar;
                    // 清掉上一个自定义头像的缓存状态
                    serverAvatarUrl = "";
                    serverAvatarSprite = null;
                }
                else
                {
                    Debug.LogWarning($"[Avatar] 预设头像保存被拒绝: {(result != null ? result.msg : "无响应")}");
                    errTip = result != null && !string.IsNullOrEmpty(result.msg) ? result.msg : "头像更换失败，请稍后再试";
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning($"[Avatar] 预设头像保存异常: {e.Message}");

                errTip =  "头像更换失败: " + e.Message;
            }
            finally
            {
                presetSyncing = false;
            }

            // After the request settles, a queued preset that differs from the one just sent is
            // sent next, and any error tip is dropped because a newer choice follows. A queued
            // value equal to idx is discarded. Example: idx 2 with 7 queued sends 7; with 2
            // queued, nothing more is sent.
            int next = presetQueued;
            presetQueued = -1;
            if (next >= 0 && next != idx)
            {
                DoSetHeadPreset(next);
            }
            else if (errTip != null)
            {
                mePanel.ShowHeadTip(errTip);
            }
        }

        /// <summary>
        /// Returns null instead of throwing for an index outside spriteHeads, including negative
        /// values.
        /// </summary>
        public Sprite GetHeadSprite(int idx)
        {
            if(idx>=0 && idx<spriteHeads.Count)
            {
                return spriteHeads[idx];
            }
            return null;
        }
    }
}

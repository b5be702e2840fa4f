/*
 * Plays a lesson video from Resources into a new RenderTexture shown by a RawImage. The clip is
 * named by the file name of the lesson's gparam. While the video plays, Update refreshes the
 * subtitle text and a progress fill. When the clip ends, the code tries to unlock the next lesson,
 * opens it and saves user data. ShowMe subscribes to loopPointReached and HideMe unsubscribes, so
 * the two must stay paired.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace TypingPro
{
    public class PageVideo : PageBase
    {
        [SerializeField]
        private RectTransform rectVideo;
        [SerializeField]
        private VideoPlayer videoPlayer;
        [SerializeField]
        private RawImage rawImage;
        [SerializeField]
        private Image imgProgress;
        [SerializeField]
        private RectTransform rectPlayIcon;
        [SerializeField]
        private GameObject btnNext;
        [SerializeField]
        private Text txtSubtitle;
        /// <summary>
        /// Clip name shared between the resource load in ShowMe and the subtitle lookup in Update.
        /// </summary>
        private string videoId;

        //*** public methods.
        public override void ShowMe(LessonData ldt, LessonType lt, TPLanguage tpl)
        {
            base.ShowMe(ldt, lt, tpl);

            // For example, a gparam of "clips/intro.mp4" loads Resources "Video/intro".
            videoId = Path.GetFileNameWithoutExtension(ldt.gparam);
            VideoClip vc = Resources.Load<VideoClip>("Video/" + videoId);
            // The previous render texture is destroyed before a new one replaces it, so repeated
            // shows do not pile up textures.
            if (videoPlayer.targetTexture != null) Destroy(videoPlayer.targetTexture);
            RenderTexture rt = new RenderTexture((int)vc.width, (int)vc.height, 24);
            // Height follows the clip's aspect ratio at full screen width; for example, a 1920 ×
            // 1080 clip on a 1280-pixel-wide screen gives 1280 × 720.
            float val = (float)vc.height / (float)vc.width;
            Vector2 vs = new Vector2(Screen.width, Screen.width * val);
            rectVideo.sizeDelta = vs;
            rectPlayIcon.sizeDelta = vs;
            rectPlayIcon.gameObject.SetActive(false);
            rawImage.texture = rt;
            videoPlayer.SetDirectAudioVolume(0, SystemMgr.Singleton.sfxVolume);
            videoPlayer.targetTexture = rt;
            videoPlayer.clip = vc;
            videoPlayer.Play();
            // This subscription is removed in HideMe; calling ShowMe again without HideMe would
            // add the handler a second time.
            videoPlayer.loopPointReached += onCheckOver;

            btnNext.SetActive(SystemMgr.Singleton.isNextLessonUnlock());
        }

        public override void HideMe()
        {
            videoPlayer.Stop();
            videoPlayer.loopPointReached -= onCheckOver;
            base.HideMe();
        }

        /// <summary>
        /// Toggles playback, and the play icon is visible only while paused.
        /// </summary>
        public void onPauseVideo()
        {
            if (videoPlayer.isPlaying)
            {
                rectPlayIcon.gameObject.SetActive(true);
                videoPlayer.Pause();
            }
            else
            {
                rectPlayIcon.gameObject.SetActive(false);
                videoPlayer.Play();
            }
        }

        public void onRestartVideo()
        {
            SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out, 0);
            // Seeking to frame 0 restarts the clip, and the fill is cleared at once instead of
            // waiting for Update.
            videoPlayer.frame = 0;
            imgProgress.fillAmount = 0;
        }

        /// <summary>
        /// Unlocking runs first so btnNext reflects the result, then the next lesson opens, and
        /// user data is saved last.
        /// </summary>
        private void onCheckOver(VideoPlayer vp)
        {
            Debug.Log("video is over.");
            imgProgress.fillAmount = 1f;
            btnNext.SetActive( SystemMgr.Singleton.tryUnlockNextLesson() );
            onGoNext();
            SystemMgr.Singleton.SaveUserData();
        }

        public void onGoNext()
        {
            SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out, 0);
            // Opens lesson id + 1 whether or not that lesson was unlocked.
            SystemMgr.Singleton.OpenLesson(lessonData.id + 1);
        }

        void Update()
        {
            if (videoPlayer.isPlaying)
            {
                txtSubtitle.text = SystemMgr.Singleton.videoSubtitle.GetSubtitleStr(videoId, (float)videoPlayer.time, tpLanguage);
                // For example, frame 300 of 1200 gives a fill of 0.25.
                imgProgress.fillAmount = (float)videoPlayer.frame / (float)videoPlayer.frameCount;
            }
        }

        public override void ChgLan(TPLanguage tpl)
        {
            base.ChgLan(tpl);
        }

        public void SetVolume(float val)
        {
            // Only applies while the page is active; ShowMe reads sfxVolume again on the next
            // show.
            if (gameObject.activeInHierarchy)
            {
                videoPlayer.SetDirectAudioVolume(0, val);
            }
        }

        public void OnKeyDown(string kId)
        {
            // Keys are ignored while the page is inactive; "space" advances, "f" restarts, and any
            // other id does nothing.
            if (!this.gameObject.activeInHierarchy) return;

            switch (kId)
            {
                case "space":
                    onGoNext();
                    break;
                case "f":
                    onRestartVideo();
                    break;
            }
        }
    }//end of class.
}

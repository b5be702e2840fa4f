/*
 * One-shot sound object: PlaySound sets clip and volume, starts playback now or after a delay, and
 * schedules the object's destruction lifeTime seconds later.
 */
using UnityEngine;

namespace TypingPro
{
    public class SoundPlayer : MonoBehaviour
    {
        //发音器材
        [SerializeField]
        private AudioSource sndPlayer;

        //播放器life
        public float lifeTime 		= 2f;

        //播放完毕自行了断
        void OnDelMe()
        {
            sndPlayer.Stop();
            Destroy(this.gameObject);
        }

        public void PlaySound(AudioClip src, float volume, float delay = 0.0f)
        {
            sndPlayer.clip 						= src;
            sndPlayer.volume 					= volume;
            if (delay == 0f)
            {
                sndPlayer.Play();
            }
            else
            {
                sndPlayer.PlayDelayed(delay);
            }
            // The lifetime counts from this call, not from the delayed start; e.g. with delay 1.5
            // and lifeTime 2, only 0.5 s of sound plays before the object is destroyed.
            this.Invoke("OnDelMe", this.lifeTime);
        }
    }
}

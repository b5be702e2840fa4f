/*
 * Plays a sound effect by clip index, spawning a fresh SoundPlayer child under this object for
 * each call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace TypingPro
{
    /**
     *  点击按键，按键反馈
     */
    public class SndFxMgr : MonoBehaviour
    {
        [SerializeField]
        private List<AudioClip> audioClips = new List<AudioClip>();

        [SerializeField]
        private SoundPlayer soundPlayerPrefab;

        public void PlaySndFx(int idx, float delay = 0)
        {
            // Indices at or past the clip count are ignored without notice. The volume used is
            // SystemMgr's sfxVolume at the moment of the call.
            if (idx < audioClips.Count)
            {
                SoundPlayer sp = Instantiate(this.soundPlayerPrefab, this.transform);
                sp.PlaySound(audioClips[idx], SystemMgr.Singleton.sfxVolume, delay);
            }
        }
    }
}

/*
 * Keeps the number of PlayerHead icons under this transform equal to a requested life count.
 * UpdateLifeCnt instantiates heads from the prefab when the count grows and destroys surplus heads
 * from the end of the list when it shrinks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class GLifeCount : MonoBehaviour
    {
        [SerializeField, ReadOnly]
        private List<PlayerHead> playerHeads = new List<PlayerHead>();

        [SerializeField]
        private PlayerHead playerHeadPrefab;

        public void UpdateLifeCnt(int cnt)
        {
            if(cnt > playerHeads.Count)
            {
                int addCnt = cnt - playerHeads.Count;
                for(int i=0; i<addCnt; i++)
                {
                    PlayerHead ph = Instantiate(playerHeadPrefab, transform);
                    ph.InitMe();

                    playerHeads.Add(ph);
                }
            }
            else
            {
                // Walking backwards keeps RemoveAt from shifting indices that are still to be
                // visited. For example, 5 heads and cnt 3 remove indices 4 and then 3, and a cnt
                // of zero or less removes every head.
                for(int i=playerHeads.Count-1; i>=0; i--)
                {
                    if(i >= cnt)
                    {
                        playerHeads[i].DelMe();
                        playerHeads.RemoveAt(i);
                    }
                }
            }
        }
    }
}

/*
 * Serializable wrapper for the list of key ids in one row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TypingPro
{
    [System.Serializable]
    public class KKeyRow 
    {
        public List<string> keyId;  //每列key的編號
    }
}

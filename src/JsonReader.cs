/*
 * Loads the game's tables from Resources text assets (lessons, key layout and localized strings),
 * passing each through GKismet.decodingStr before parsing with LitJson, and keeps per-key right
 * and wrong counts in a file under persistentDataPath. loadJsonData clears the lists and runs the
 * load as a coroutine over several frames, calling cb with step and total after each table and
 * setting isReady only at the end. Saved counts are applied onto the loaded key table. Writes
 * happen only while leftKeyDataDirty is set, either at once or after a restartable delay.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

namespace TypingPro
{
    public class JsonReader : MonoBehaviour
    {
        /// <summary>
        /// Stays false from the start of loadJsonData until the coroutine has finished all three
        /// tables.
        /// </summary>
        [ReadOnly]
        public bool isReady = false;

        //外部数据
        public List<LessonData> leftLessonDatas = new List<LessonData>();

        public List<CharKeyboardData> leftCharKeyboardDatas = new List<CharKeyboardData>();	//包含单词和键盘数据

        public List<StrLanguageData> strLanguageDatas = new List<StrLanguageData>();

        /// <summary>
        /// Maps key id to its entry; filled in AddCharKeyboardData, where a repeated id replaces
        /// the earlier dictionary entry while both stay in the list.
        /// </summary>
        public Dictionary<string, CharKeyboardData> leftKeyDatasDic = new Dictionary<string, CharKeyboardData>();

        /// <summary>
        /// Set when counts have changed and are not yet written; saveKeyData writes only while it
        /// is true.
        /// </summary>
        private bool leftKeyDataDirty = false;

        //按键数据保存
        private Coroutine doKeyDataSave = null;

        public void loadJsonData(System.Action<int, int, string> cb)
        {
            isReady = false;
            leftKeyDataDirty = false;
            leftLessonDatas.Clear();
            leftCharKeyboardDatas.Clear();
            strLanguageDatas.Clear();
            StartCoroutine(doLoadJsonData(cb));
        }

        IEnumerator doLoadJsonData(System.Action<int, int, string> cb)
        {
            // Three tables report progress; applying saved key counts runs between the second and
            // third without its own callback.
            int totalTabNum = 3;

            TextAsset assets = Resources.Load<TextAsset>("Data/lessons_grid_left");
            JsonData lessonjsons = JsonMapper.ToObject(GKismet.decodingStr(assets.text));
            foreach (JsonData jd in lessonjsons)
            {
                AddLessonData(leftLessonDatas, jd);
            }
            Resources.UnloadAsset(assets);

            cb(1, totalTabNum, "1/" + totalTabNum.ToString() + " left hand lesson data load completed.");
            // The lesson count is published to SystemMgr right after the lesson table is parsed.
            SystemMgr.Singleton.lessonCnt = leftLessonDatas.Count;

            // Yielding between tables spreads the parsing over frames.
            yield return null;

            assets = Resources.Load<TextAsset>("Data/kb_keys_left");
            JsonData charkeysjsons = JsonMapper.ToObject(GKismet.decodingStr(assets.text));
            foreach (JsonData jd in charkeysjsons)
            {
                AddCharKeyboardData(leftCharKeyboardDatas, jd);
            }
            Resources.UnloadAsset(assets);

            cb(2, totalTabNum, "2/" + totalTabNum.ToString() + " left hand char and keyboard data load completed.");

            yield return null;

            // Saved counts must be applied after the key table is loaded, because they are matched
            // onto its entries by kidx.
            loadAndOverWriteKeyData();

            yield return null;

            assets = Resources.Load<TextAsset>("Data/string_language");
            JsonData strjsons = JsonMapper.ToObject(GKismet.decodingStr(assets.text));
            foreach (JsonData jd in strjsons)
            {
                AddStrLanguageData(strLanguageDatas, jd);
            }
            Resources.UnloadAsset(assets);

            cb(3, totalTabNum, "3/" + totalTabNum.ToString() + " left hand language data load completed.");

            isReady = true;
        }

        private void AddLessonData(List<LessonData> datas, JsonData jd)
        {
            LessonData data = new LessonData();

            // Every field is parsed by name; an unparsable value throws from the Parse calls,
            // ending the load coroutine before isReady is set.
            data.id = int.Parse(jd["id"].ToString());
            data.title_en = jd["title_en"].ToString();
            data.title_cn = jd["title_cn"].ToString();
            data.key1 = jd["key1"].ToString();
            data.key2 = jd["key2"].ToString();
            data.icon = jd["icon"].ToString();
            // Enum.Parse accepts either a LessonType member name or its numeric value as text.
            data.gtype = (LessonType)System.Enum.Parse(typeof(LessonType), jd["gtype"].ToString());
            data.gparam = jd["gparam"].ToString();
            data.unlocked = bool.Parse(jd["unlocked"].ToString());
            data.stars = int.Parse(jd["stars"].ToString());
            data.perfect = bool.Parse(jd["perfect"].ToString());
            data.points = int.Parse(jd["points"].ToString());

            datas.Add(data);
        }

        private void AddCharKeyboardData(List<CharKeyboardData> datas, JsonData jd)
        {
            CharKeyboardData data = new CharKeyboardData();

            data.id = jd["id"].ToString();
            data.name = jd["name"].ToString();
            data.kidx = int.Parse(jd["kidx"].ToString());
            data.kchar = jd["char"].ToString();
            data.label1 = jd["label1"].ToString();
            data.label2 = jd["label2"].ToString();
            data.width = float.Parse(jd["width"].ToString());
            data.ktype = (KeyType)System.Enum.Parse(typeof(KeyType), jd["type"].ToString());
            data.tips_en = jd["tips_en"].ToString();
            data.tips_cn = jd["tips_cn"].ToString();
            data.right_cnt = int.Parse(jd["right_cnt"].ToString());
            data.wrong_cnt = int.Parse(jd["wrong_cnt"].ToString());

            datas.Add(data);
            // Indexer assignment means a later row with the same id overwrites the dictionary
            // entry.
            leftKeyDatasDic[data.id] = data;
        }

        //尝试修改和存储键盘数据
        private void loadAndOverWriteKeyData()
        {
            // The file holds one line: the encoded JSON array of kidx, right_cnt and wrong_cnt
            // written by saveKeyData.
            string keyDataPath = Application.persistentDataPath + "/keysleft.dat";
            if (File.Exists(keyDataPath))
            {
                leftKeyDataDirty = false;
                // The true argument turns on encoding detection from a byte-order mark.
                StreamReader sr = new StreamReader(keyDataPath, true);
                string strjd = sr.ReadLine();
                sr.Close();

                //数据覆盖
                JsonData jds = JsonMapper.ToObject(GKismet.decodingStr(strjd));
                foreach (JsonData jd in jds)
                {
                    int kidx = int.Parse(jd["kidx"].ToString());                //按键编号
                    int rc = int.Parse(jd["right_cnt"].ToString());             //正确输入次数
                    int wc = int.Parse(jd["wrong_cnt"].ToString());             //错误输入次数
                    // Saved rows are matched by kidx, not id; rows with no matching key are
                    // skipped, and keys missing from the file keep their table counts.
                    CharKeyboardData itemData = leftCharKeyboardDatas.Find(item => item.kidx == kidx);
                    // The largest right+wrong sum seen is kept in SystemMgr; e.g. rc 12 and wc 3
                    // raise keyClickCntMax to 15 if it was lower.
                    if (itemData != null)
                    {
                        itemData.right_cnt = rc;
                        itemData.wrong_cnt = wc;
                        //更新按键最多次数
                        if (rc + wc > SystemMgr.Singleton.keyClickCntMax) SystemMgr.Singleton.keyClickCntMax = rc + wc;
                    }
                }
            }
            else
            {
                // With no file yet, the table's own counts are written at once, so the next load
                // finds one.
                leftKeyDataDirty = true;
                saveKeyData();
            }
        }

        //清楚按键数据
        public void CleanKeyData()
        {
            // Zeros every key's counts and writes the file at once, without the delay used by
            // SaveKeyDataDelay.
            for (int i = 0; i < leftCharKeyboardDatas.Count; i++)
            {
                leftCharKeyboardDatas[i].right_cnt = 0;
                leftCharKeyboardDatas[i].wrong_cnt = 0;
            }
            leftKeyDataDirty = true;
            saveKeyData();
        }

        //存储按键数据
        private void saveKeyData()
        {
            // Nothing is written while clean or when no keys are loaded, so an empty table never
            // overwrites saved counts.
            if (leftKeyDataDirty && leftCharKeyboardDatas.Count > 0)
            {
                List<KData> dataSCache 			= new List<KData>();
                for (int i = 0; i < leftCharKeyboardDatas.Count; i++)
                {
                    KData data 			            = new KData();
                    data.kidx 			            = leftCharKeyboardDatas[i].kidx;
                    data.right_cnt 		            = leftCharKeyboardDatas[i].right_cnt;
                    data.wrong_cnt 		            = leftCharKeyboardDatas[i].wrong_cnt;
                    dataSCache.Add(data);
                }

                // Only kidx and the two counts are stored, matching what loadAndOverWriteKeyData
                // reads back; the false flag makes the writer overwrite the file instead of
                // appending.
                string strValue 			        = GKismet.encodingStr(JsonMapper.ToJson(dataSCache));
                StreamWriter sw 			        = new StreamWriter(Application.persistentDataPath + "/keysleft.dat", false);
                sw.WriteLine(strValue);
                sw.Close();
                leftKeyDataDirty 			        = false;
            }
        }

        public void SaveKeyDataDelay(float time)
        {
            // Each call marks the data dirty and restarts the countdown, so a burst of calls
            // writes once, time seconds after the last one.
            leftKeyDataDirty = true;
            if (doKeyDataSave != null)
            {
                StopCoroutine(doKeyDataSave);
            }
            doKeyDataSave = StartCoroutine(DoSaveKeyData(time));
        }

        IEnumerator DoSaveKeyData(float time)
        {
            // Counts scaled game time frame by frame, so the save waits longer when Time.timeScale
            // is reduced and does not fire while it is 0.
            float dt = 0.0f;
            while (dt < time)
            {
                dt += Time.deltaTime;
                yield return null;
            }
            saveKeyData();
        }

        private void AddStrLanguageData(List<StrLanguageData> datas, JsonData jd)
        {
            StrLanguageData data = new StrLanguageData();

            data.id = int.Parse(jd["id"].ToString());
            data.skey = jd["skey"].ToString();
            data.en = jd["en"].ToString();
            data.cn = jd["cn"].ToString();

            datas.Add(data);
        }

        public CharKeyboardData GetKKeyData(string keyId)
        {
            // Returns null for an unknown id instead of throwing.
            return leftKeyDatasDic.ContainsKey(keyId) ? leftKeyDatasDic[keyId] : null;
        }

        public CharKeyboardData GetKKeyDataByKeyChar(string kchar)
        {
            // Returns the first key whose kchar equals the argument, or null if none does.
            return leftCharKeyboardDatas.Find(item => item.kchar.Equals(kchar));
        }

        public string GetStr(int id, TPLanguage tpl)
        {
            // Linear search by id; a missing id yields an empty string.
            StrLanguageData strLanguageData = strLanguageDatas.Find(item => item.id.Equals(id));
            return strLanguageData != null ? strLanguageData.GetStr(tpl) : "";
        }
    }
}

using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

namespace TypingPro
{
    //纯数据
    public class UData
    {
        /// <summary>
        /// This is the persisted subset of one lesson's progress.
        /// </summary>
        public int id;
        public bool unlocked;
        public int stars;
        public bool perfect;
        public int points;
    }

    public class UserData : MonoBehaviour
    {
        //游戏主数据列表
        public List<LessonData> leftLessonDatas = new List<LessonData>();

        public Dictionary<int, LessonData> leftLessonDic = new Dictionary<int, LessonData>();

        private bool leftLessonDataDirty = false;
        //======= Start Interface =========
        public void loadData(List<LessonData> leftJsonLessonData, System.Action cb)
        {
            int finishedStarCnt = 0;
            int finishedPoints = 0;

            leftLessonDatas = new List<LessonData>(leftJsonLessonData);

            string userDataPath = Application.persistentDataPath + "/userleft.dat";

            // The dictionary is not cleared, so entries from an earlier load remain. With
            // duplicate ids, the last entry wins.
            foreach (LessonData itemData in leftLessonDatas)
            {
                leftLessonDic[itemData.id] = itemData;
            }
            if (File.Exists(userDataPath))
            {
                leftLessonDataDirty = false;
                // Only the first line is read, since saveData writes the whole list as one line.
                StreamReader sr = new StreamReader(userDataPath, true);
                string strjd = sr.ReadLine();
                sr.Close();

                //保存的数据覆盖
                JsonData jds = JsonMapper.ToObject(GKismet.decodingStr(strjd));
                // Saved ids missing from the lesson list are skipped. Lessons absent from the file
                // keep their defaults.
                foreach (JsonData jd in jds)
                {
                    int id = int.Parse(jd["id"].ToString());//课程节点数据的唯一id
                    bool unlocked = bool.Parse(jd["unlocked"].ToString());//true允许点击进入试点课程，false则不允许点击进入
                    int stars = int.Parse(jd["stars"].ToString());//数值在0~3之间，课程评分
                    bool perfect = bool.Parse(jd["perfect"].ToString());//true:100%正确率的情况下通过课程，false:否则
                    int points = int.Parse(jd["points"].ToString());//该课程最大的得分情况

                    //assign
                    LessonData itemData = leftLessonDatas.Find(item => item.id == id);
                    if (itemData != null)
                    {
                        itemData.unlocked = unlocked;
                        itemData.stars = stars;
                        itemData.perfect = perfect;
                        itemData.points = points;
                        leftLessonDic[id] = itemData;
                        // The finished lesson id only rises, ending at the highest unlocked id
                        // seen.
                        if (SystemMgr.Singleton.GetFinishedLessonId() < itemData.id && itemData.unlocked)
                            SystemMgr.Singleton.SetFinishedLessonId(itemData.id);
                        // Totals count only lessons found in the save file.
                        finishedStarCnt += stars;
                        finishedPoints += points;
                    }
                }
            }
            else
            {
                // On first run the defaults are written at once so the file exists next time.
                leftLessonDataDirty = true;
                saveData();
            }
            // The second value is the finished id over the lesson count. For example, 6 of 30
            // gives 0.2. An empty list divides by zero.
            SystemMgr.Singleton.UpdateListBottomBar(GKismet.GetLetterFinishedRate(SystemMgr.Singleton.GetFinishedLessonId()),
                (float)SystemMgr.Singleton.GetFinishedLessonId() / (float)leftLessonDatas.Count,
                finishedStarCnt, finishedPoints);

            // The callback runs synchronously once loading ends.
            cb();
        }

        /// <summary>
        /// 存储游戏
        /// </summary>
        /// <returns>已经存储</returns>
        public bool saveData()
        {
            // The file is written only after a change and only for a non-empty list. Otherwise
            // this returns false.
            if (leftLessonDataDirty && leftLessonDatas.Count > 0)
            {
                int finishedStarCnt = 0;
                int finishedPoints = 0;
                List<UData> dataSCache 			= new List<UData>();
                for (int i = 0; i < leftLessonDatas.Count; i++)
                {
                    UData data 				= new UData();
                    data.id 				= leftLessonDatas[i].id;
                    data.unlocked 			= leftLessonDatas[i].unlocked;
                    data.stars 				= leftLessonDatas[i].stars;
                    data.perfect 			= leftLessonDatas[i].perfect;
                    data.points 			= leftLessonDatas[i].points;
                    dataSCache.Add(data);
                    finishedStarCnt += data.stars;
                    finishedPoints += data.points;
                }

                // This must stay paired with GKismet.decodingStr in loadData.
                string strValue 			= GKismet.encodingStr(JsonMapper.ToJson(dataSCache));
                // Passing false overwrites the file instead of appending.
                StreamWriter sw 			= new StreamWriter(Application.persistentDataPath + "/userleft.dat", false);
                sw.WriteLine(strValue);
                sw.Close();
                leftLessonDataDirty 			= false;

                //update top and bottom bar data
                SystemMgr.Singleton.UpdateListBottomBar(GKismet.GetLetterFinishedRate(SystemMgr.Singleton.GetFinishedLessonId()),
                    (float)SystemMgr.Singleton.GetFinishedLessonId() / (float)leftLessonDatas.Count,
                    finishedStarCnt, finishedPoints);
                return true;
            }
            return false;
        }

        //清楚数据
        public void CleanLeftData()
        {
            // After the reset only lesson id 1 is unlocked. The finished lesson id kept by
            // SystemMgr is not changed here.
            leftLessonDataDirty = true;
            for (int i = 0; i < leftLessonDatas.Count; i++)
            {
                if (leftLessonDatas[i].id == 1)
                    leftLessonDatas[i].unlocked = true;
                else
                    leftLessonDatas[i].unlocked = false;
                leftLessonDatas[i].stars = 0;
                leftLessonDatas[i].perfect = false;
                leftLessonDatas[i].points = 0;
            }
            saveData();
        }

        //======= End Interface =========
        //游戏mode数据显示接口
        public int getLessonGridCnt()
        {
            return leftLessonDatas.Count;
        }

        public LessonData getLessonGrid(int idx)
        {
            return leftLessonDatas[idx];
        }

        /// <summary>
        /// moduleId is ignored and lookup uses lessonId alone. Returns null if the lesson is
        /// absent.
        /// </summary>
        public LessonData getLessonData(int moduleId, int lessonId)
        {
            return leftLessonDic.ContainsKey(lessonId) ? leftLessonDic[lessonId] : null;
        }

        /// <summary>
        /// Returns true whenever the lesson exists, even if it was already unlocked.
        /// </summary>
        public bool setUnlock(int moduleId, int lessonId)
        {
            if (leftLessonDic.ContainsKey(lessonId))
            {
                if (!leftLessonDic[lessonId].unlocked)
                {
                    leftLessonDic[lessonId].unlocked = true;
                    leftLessonDataDirty = true;
                }
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stars only rise, so a lower count is ignored. The same rule applies to points.
        /// </summary>
        public void setStars(int moduleId, int lessonId, int cnt)
        {
            if (leftLessonDic.ContainsKey(lessonId))
            {
                if (leftLessonDic[lessonId].stars < cnt)
                {
                    leftLessonDic[lessonId].stars = cnt;
                    leftLessonDataDirty = true;
                }
            }
        }

        /// <summary>
        /// Returns true only the first time the lesson becomes perfect.
        /// </summary>
        public bool setPerfect(int moduleId, int lessonId)
        {
            if (leftLessonDic.ContainsKey(lessonId) && !leftLessonDic[lessonId].perfect)
            {
                leftLessonDic[lessonId].perfect = true;
                leftLessonDataDirty = true;
                return true;
            }
            return false;
        }

        public void setPoints(int moduleId, int lessonId, int cnt)
        {
            if (leftLessonDic.ContainsKey(lessonId))
            {
                if (leftLessonDic[lessonId].points < cnt)
                {
                    leftLessonDic[lessonId].points = cnt;
                    leftLessonDataDirty = true;
                }
            }
        }

        /// <summary>
        /// Setters only mark data dirty. Nothing reaches disk until this or saveData runs.
        /// </summary>
        public bool TrySaveData(int moduleId)
        {
            return saveData();
        }
    }
}

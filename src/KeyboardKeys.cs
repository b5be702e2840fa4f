/*
 * Builds the typing keyboard from rows of key ids and routes highlight and result effects to the
 * built keys. InitMe sizes the hand image and shows the empty hand sprite. It then creates one
 * KeyItem for each id that has key data, placing keys left to right and row by row; ids with no
 * data are skipped and leave no gap. SetHand and ChgHandType choose the hand sprite folder from
 * the current hand type. The effect methods look up keys by keyId in the built list, so they
 * affect nothing until InitMe has run.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace TypingPro
{
    public class KeyboardKeys : MonoBehaviour
    {
        [SerializeField] KeyItem keyItemPrefab;
        [SerializeField] List<KKeyRow> kKeyRows = new List<KKeyRow>();
        public RectTransform rectKeyboard;
        [SerializeField] Transform transKeyboard;
        [SerializeField] Color colorKeyboardKey;

        /// <summary>
        /// Keys built by InitMe, in row order. Every effect method searches this list by keyId.
        /// </summary>
        List<KeyItem> keyItems = new List<KeyItem>();

        [SerializeField] Image imgHand;
        [SerializeField] RectTransform rectMe;
        [SerializeField] RectTransform rectHand;
        [SerializeField] RectTransform rectHandSwichBtns;
        [SerializeField] List<HandBtn> rectHandBtns = new List<HandBtn>();
        /// <summary>
        /// Last id passed to SetHand. ChgHandType appends it to the sprite folder path.
        /// </summary>
        string keyId;
        public void InitMe(float w, float stdSz)
        {
            // kbPos moves across the layout, and initPos keeps the starting x so each new row can
            // reset to it.
            Vector3 kbPos = rectKeyboard.position, initPos = kbPos;
            // Forgets the keys from an earlier build before the list is refilled below.
            keyItems.Clear();
            rectHand.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, w);
            // The hand height follows its width by a fixed rate taken from GKismet.
            rectHand.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, w * GKismet.handLeftHWRate);
            SetHand("empty");
            for (int r = 0; r < kKeyRows.Count; r++)
            {
                for (int i = 0; i < kKeyRows[r].keyId.Count; i++)
                {
                    string kId = kKeyRows[r].keyId[i];
                    CharKeyboardData ckd = SystemMgr.Singleton.jsonReader.GetKKeyData(kId);
                    if (ckd != null)
                    {
                        KeyItem ki = Instantiate(keyItemPrefab, transKeyboard);
                        ki.InitMe("Default", ckd.ktype, ckd.label1, ckd.label2, kId, ckd.width, ckd.kchar, kbPos.x, kbPos.y, stdSz, colorKeyboardKey);
                        // The step is in screen pixels: unit size times width rate times the
                        // canvas scale factor. For example, 60, 1.5 and a scale of 2 move x by
                        // 180, while the key's own size stays in canvas units.
                        kbPos.x += stdSz * ckd.width * GKismet.Singleton.canvas.scaleFactor;
                        keyItems.Add(ki);
                    }
                }
                //换行
                kbPos.y -= stdSz * GKismet.Singleton.canvas.scaleFactor;
                //锚点复位
                kbPos.x = initPos.x;
            }
            //手型切换栏按钮布局
            rectHandSwichBtns.sizeDelta = new Vector2(w - (stdSz * 2f), stdSz);
            // Every hand button gets the same unit size as the keys.
            for (int hbi = 0; hbi < rectHandBtns.Count; hbi++)
            {
                rectHandBtns[hbi].InitMe(stdSz);
            }
        }
        public void ShowMe()
        {
            gameObject.SetActive(true);
        }
        public void HideMe()
        {
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Stores the id first so that the sprite reload in ChgHandType uses it.
        /// </summary>
        public void SetHand(string kId)
        {
            keyId = kId;
            ChgHandType(SystemMgr.Singleton.GetHandType());
        }

        /// <summary>
        /// left, right and both load the sprite for keyId from their own folder. none keeps the
        /// keyboard visible with the empty sprite, and any other value hides the keyboard.
        /// Resources.Load returns null for a missing sprite name, which leaves the image with no
        /// sprite.
        /// </summary>
        public void ChgHandType(HandType ht)
        {
            switch (ht)
            {
                case HandType.left:
                    rectKeyboard.gameObject.SetActive(true);
                    imgHand.sprite = Resources.Load<Sprite>("HandLeft/" + keyId);
                    break;
                case HandType.right:
                    rectKeyboard.gameObject.SetActive(true);
                    imgHand.sprite = Resources.Load<Sprite>("HandRight/" + keyId);
                    break;
                case HandType.both:
                    rectKeyboard.gameObject.SetActive(true);
                    imgHand.sprite = Resources.Load<Sprite>("HandBoth/" + keyId);
                    break;
                case HandType.none:
                    rectKeyboard.gameObject.SetActive(true);
                    imgHand.sprite = Resources.Load<Sprite>("HandBoth/empty");
                    break;
                default:
                    rectKeyboard.gameObject.SetActive(false);
                    imgHand.sprite = Resources.Load<Sprite>("HandBoth/empty");
                    break;
            }
        }
        /// <summary>
        /// If the last input matches the focus key, only that key changes and the other keys keep
        /// their current state. Otherwise every key is visited once: the last input key shows right
        /// or wrong, the focus key is highlighted, and all other keys are cleared. exFx selects the
        /// Ex animation set.
        /// </summary>
        public void ClickEndFx(string lastInputKId, bool isRight, string focusKid, bool exFx = true)
        {
            if (lastInputKId == focusKid)
            {
                // Find returns null when no built key has this id, and then nothing plays.
                KeyItem ki = keyItems.Find(item => item.keyId.Equals(focusKid));
                if (ki != null)
                {
                    if (exFx)
                    {
                        ki.ClickRightAndFocusMeEx();
                    }
                    else
                    {
                        ki.ClickRightAndFocusMe();
                    }
                }
            }
            else
            {
                for (int i = 0; i < keyItems.Count; i++)
                {
                    if (keyItems[i].keyId == lastInputKId)
                    {
                        keyItems[i].ClickEndFx(isRight);
                    }
                    else if (keyItems[i].keyId == focusKid)
                    {
                        if (exFx)
                        {
                            keyItems[i].FocusMeEx(true);
                        }
                        else
                        {
                            keyItems[i].FocusMe(true);
                        }
                    }
                    else
                    {
                        keyItems[i].ClearFx();
                    }
                }
            }
        }
        /// <summary>
        /// Highlights the one key matching kId and clears all the others. The id is first mapped
        /// through ShiftKeyIdToCommonKeyId.
        /// </summary>
        public void ShowKeyFocusFx(string kId)
        {
            kId = GKismet.ShiftKeyIdToCommonKeyId(kId);
            for (int i = 0; i < keyItems.Count; i++)
            {
                keyItems[i].FocusMe(keyItems[i].keyId == kId);
            }
        }
        /// <summary>
        /// Same pattern with the Ex animation, but kId is compared exactly as given, without that
        /// mapping.
        /// </summary>
        public void ShowKeyFocusExFx(string kId)
        {
            for (int i = 0; i < keyItems.Count; i++)
            {
                keyItems[i].FocusMeEx(keyItems[i].keyId == kId);
            }
        }
    }
}

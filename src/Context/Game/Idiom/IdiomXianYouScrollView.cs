/*
 * Lists the player's god friends from IdiomModel in rows of two slots, and lets one visible friend
 * speak in a timed bubble. Rows 0–4 show friends 1–5 in slot 0 and friends 6–10 in slot 1; later
 * rows show consecutive pairs, so row 5 holds friends 11 and 12. RefreshXianYou picks a friend
 * near the scroll position, stores its 1-based number in SayIndex and refreshes its row. The row's
 * element view then shows the bubble on the slot with that number. Clicking a slot opens the
 * IdiomXianYouTuJian screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;


namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// 仙友选择列表
    /// </summary>
    public class IdiomXianYouScrollView : UIScrollElementView
    {
        private List<int> _godFriends;

        /// <summary>
        /// 1-based number of the friend who speaks; -1 makes row setup skip the bubble step.
        /// </summary>
        public int SayIndex;

        public IdiomXianYouScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
            : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Init()
        {
            _godFriends = Singleton<IdiomModel>.Instance.GodFriends;
            InitUIWrapContent();
        }

        /// <summary>
        /// Candidate rows start at the row matching the scrollbar value and span up to five more;
        /// at exactly 1 they are the last five rows. Example with 7 rows at 0.5: minIndex =
        /// floor(0.5 * 6) = 3 and maxIndex = min(8, 6) = 6. Integer UnityEngine.Random.Range
        /// excludes its upper bound, hence maxIndex + 1 and a slot of 0 or 1.
        /// </summary>
        public void RefreshXianYou()
        {
            float scrollbarValue = GetScrollbarValue();
            int minIndex = scrollbarValue == 1 ? Mathf.Max(0, ElementCount() - 5) : Mathf.FloorToInt(scrollbarValue * (ElementCount() - 1));
            int maxIndex = Mathf.Min(minIndex + 5, ElementCount() - 1);
            int sayIndex = UnityEngine.Random.Range(minIndex, maxIndex + 1);
            int elementIndex = UnityEngine.Random.Range(0, 2);
            
            // Uses the same row-and-slot mapping as IdiomXianYouElementView.Init, so SayIndex
            // equals a slot's number there; row 4 slot 1 gives 10, and row 6 slot 0 gives 13.
            if (sayIndex < 5)
            {
                SayIndex = sayIndex + 1 + 5 * elementIndex;
            }
            else
            {
                SayIndex = 2*sayIndex + elementIndex + 1;
            }
            Refresh(sayIndex);
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.IdiomXianYouElementViewResourcePath;
        }

        /// <summary>
        /// Up to 10 friends fill the first five rows, so 1–4 friends need that many rows (count % 5
        /// is the count there) and 5–10 friends need five. Above 10, rows hold pairs: 13 friends
        /// give ceil(13 / 2) = 7 rows, the last with one empty slot.
        /// </summary>
        public override int ElementCount()
        {
            if (_godFriends.Count > 0)
            {
                if (_godFriends.Count <= 10)
                {
                    if (_godFriends.Count < 5)
                    {
                        return _godFriends.Count%5;
                    }
                    return 5;
                }
                else
                {
                    return Mathf.CeilToInt(MathUtils.SafeDivideFloat(_godFriends.Count, 2));
                }
            }
            return 0;
        }

        public override void OnInitializeElement(GameObject go, int elementIndex, bool isRefresh = false)
        {
            if (null == go || elementIndex < 0 || elementIndex >= ElementCount()) {
                return;
            }

            go.TouchAutoInjectUI<IdiomXianYouElementView>().Init(_godFriends, elementIndex, this, isRefresh);
        }

        class IdiomXianYouElementView : AutoInjectUI
        {

            [AutoUIInject("Element?", 1, 2)]
            public EventTriggerListener[] ClickSelects;

            [AutoUIInject("Element?/Player", 1, 2)]
            public SkeletonGraphic[] PlayerSpine;

            [AutoUIInject("Element?/Yun", 1, 2)]
            public Image[] Yun;

            [AutoUIInject("Element?/QiPao", 1, 2)]
            public GameObject[] QiPao;

            [AutoUIInject("Element?/QiPao/QiPaoBg", 1, 2)]
            public RectTransform[] QiPaoBg;

            [AutoUIInject("Element?/QiPao/QiPaoBg/Value", 1, 2)]
            public Text[] Say;

            public void Init(List<int> templateIds, int index, IdiomXianYouScrollView view, bool isRefresh)
            {
                for (int i = 0; i < ClickSelects.Length; i++)
                {
                    int elementIndex = 0;
                    if (index < 5)
                    {
                        elementIndex = index + 1 + 5 * i;
                    }
                    else
                    {
                        elementIndex = 2*index + i + 1;
                    }

                    
                    bool canClick = elementIndex <= templateIds.Count;
                    GameObjectHelper.SetActiveSilent(ClickSelects[i].gameObject, canClick);
                    GameObjectHelper.SetActiveSilent(QiPao[i], false);
                    // This is return, not continue: the first out-of-range slot ends setup for the
                    // whole row.
                    if (!canClick)
                    {
                        return;
                    }
                    int templateId = templateIds[elementIndex - 1];
                    var template = ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(templateId);

                    if (view.SayIndex != -1)
                    {
                        XianYouSay(i, elementIndex, view.SayIndex, template, templateIds.Count);
                    }

                    // The Spine character is set on first setup only, not on refresh passes.
                    if (!isRefresh)
                    {
                        Singleton<IdiomModel>.Instance.SetIdiomXianYouSpine(PlayerSpine[i], template.RenWu);
                    }

                    // Opens the IdiomXianYouTuJian screen with this friend's PosY, which that
                    // screen uses as its scroll content's y position when the value is positive.
                    ClickSelects[i].OnClickDelegate = (go, data) =>
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                        {
                            UIName = UIDefine.Name.IdiomXianYouTuJian,
                            ShowParams = new object[] {template.PosY}
                        });
                    };
                }
            }

            public void Refesh()
            {

            }

            private void XianYouSay(int i, int elementIndex, int sayIndex, TableTemplateGodFriends template, int count)
            {
                GameObjectHelper.SetActiveSilent(QiPao[i], elementIndex == sayIndex);
                if(elementIndex == sayIndex)
                {
                    // Friend 1's bubble shifts 72 right. Friend 10, or above 10 a friend in the
                    // last row (the last friend, or the one before it when the count is even),
                    // shifts 72 left. All others are centred. Example: with 14 friends, row 6
                    // holds 13 and 14, and 13 shifts left.
                    if (sayIndex == 1)
                    {
                        QiPaoBg[i].localPosition = new Vector2(72,QiPaoBg[i].localPosition.y);
                    }
                    else if (sayIndex == 10 || sayIndex > 10 && (sayIndex == count || count % 2 == 0 && sayIndex == count - 1))
                    {
                        QiPaoBg[i].localPosition = new Vector2(-72, QiPaoBg[i].localPosition.y);
                    }
                    else
                    {
                        QiPaoBg[i].localPosition = new Vector2(0, QiPaoBg[i].localPosition.y);
                    }

                    // The second line is used only when it is drawn and non-empty; otherwise
                    // randomNum is reset to 0, so the audio index below matches the shown line.
                    int randomNum = UnityEngine.Random.Range(0,2);
                    string str1 = LanguageManager.ToContent(template.SaySomemthingId[0]);
                    string str2 = LanguageManager.ToContent(template.SaySomemthingId[1]);
                    if (randomNum == 1 && !string.IsNullOrEmpty(str2))
                    {
                        Say[i].text = str2;
                    }
                    else
                    {
                        randomNum = 0;
                        Say[i].text = str1;
                    }

                    // The text height is fitted to its content, and the bubble background is made
                    // 40 units taller than the text.
                    Say[i].rectTransform.sizeDelta = new Vector2(Say[i].rectTransform.sizeDelta.x,Say[i].preferredHeight);
                    QiPaoBg[i].sizeDelta = new Vector2(QiPaoBg[i].sizeDelta.x, Say[i].rectTransform.sizeDelta.y + 40);
                    if (template.SaySomemthingAudionId[randomNum] != TypeUtils.GetEnumInvalid<AudioId>())
                    {
                        ManagerMediator.AudioManager.PlayAudio(template.SaySomemthingAudionId[randomNum]);
                    }
                    // The bubble hides itself 5 seconds after it appears.
                    ManagerMediator.TaskQueueManager.DelayAction(() =>
                    {
                        GameObjectHelper.SetActiveSilent(QiPao[i], false);
                    }, 5f,"XianYouSay");
                }
            }
        }

    }
}

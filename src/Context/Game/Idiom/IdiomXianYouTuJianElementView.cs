/*
 * Fills one cell of the god-friend catalogue from a template id. A -1 id hides the cell, the cell
 * at its type's title index shows the type title, and locked friends show a placeholder. Unlocked
 * friends show their name with owned/needed chip counts and a silhouette mask whose fill is the
 * share of chips still missing. The friend passed as heroId instead animates its mask from the
 * previous chip total and opens IdiomGetHeroSuccess once all chips are held. Clicking an unlocked
 * cell opens IdiomXianYouInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomXianYouTuJianElementView : AutoInjectUI
    {
        [AutoUIInject]
        public GameObject Title;
        [AutoUIInject("Title/Value")]
        public Text LeiXing;

        [AutoUIInject("Content/Bg")]
        public EventTriggerListener ClickSelect;
        [AutoUIInject("Content/WeiKaiFang")]
        public GameObject WeiKaiFang;
        [AutoUIInject("Content/KaiFang")]
        public GameObject KaiFang;
        [AutoUIInject("Content/KaiFang/Name/Value")]
        public Text Name;
        [AutoUIInject("Content/KaiFang/NoXianYou")]
        public Image NoXianYou;
        [AutoUIInject("Content/KaiFang/HaveXianYou")]
        public GameObject HaveXianYou;
        [AutoUIInject("Content/KaiFang/HaveXianYou/Player")]
        public Image Player;
        [AutoUIInject("Content/KaiFang/HaveXianYou/Mask")]
        public Image Img_PlayerMask;
        [AutoUIInject]
        public RectTransform UpPos;
        [AutoUIInject]
        public RectTransform DownPos;
        [AutoUIInject]
        public RectTransform Content;

        public void Refresh(int templateId,Dictionary<string,int> showTitleIndexDic,int maxPerLine,int index,int heroId)
        {
            if (templateId == -1)
            {
                GameObjectHelper.SetActiveSilent(gameObject, false);
                return;
            }
            var template = ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(templateId);
            GameObjectHelper.SetActiveSilent(gameObject, true);
            // showTitleIndexDic maps each friend type to the list index of the cell carrying that
            // type's title; the type must be present as a key.
            int titleIndex = showTitleIndexDic[template.Type];
            bool isShowTitile = titleIndex == index;
            GameObjectHelper.SetActiveSilent(Title, isShowTitile);
            if (isShowTitile)
            {
                LeiXing.text = template.TypeName;
            }

            bool isKaiFang = Singleton<IdiomModel>.Instance.IsKaiFangIdiomXianYou(template.Type,template.RenWu);
            GameObjectHelper.SetActiveSilent(KaiFang, isKaiFang);
            GameObjectHelper.SetActiveSilent(WeiKaiFang, !isKaiFang);

            bool isHave = false;
            if (isKaiFang)
            {
                // A friend with no chip entry counts as holding 0 chips.
                int curHeroChipNum = Singleton<IdiomModel>.Instance.GodFriendsChipNum.ContainsKey(template.TemplateId)
                    ? Singleton<IdiomModel>.Instance.GodFriendsChipNum[template.TemplateId]
                    : 0;
                // A ChipNum of 0 means there are no chips to collect, so no mask or counter is
                // shown.
                if (template.ChipNum == 0)
                {
                    Name.text = template.RenWuName;
                    Img_PlayerMask.gameObject.SetActive(false);
                }
                else
                {
                    Img_PlayerMask.gameObject.SetActive(true);
                    Singleton<IdiomModel>.Instance.SetIdiomXianYouIcon(Img_PlayerMask, template.Type, template.RenWu, "JianYing");
                    float allChipNum = ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(templateId).ChipNum;
                    if (templateId != heroId)
                    {
                        // The mask covers the missing share: with 10 chips needed and 4 held,
                        // fillAmount = (10 - 4) / 10 = 0.6.
                        Img_PlayerMask.fillAmount = (allChipNum-curHeroChipNum)/allChipNum;
                    }
                    else
                    {
                        // For the hero that just gained chips, the mask starts at the fill for
                        // CurDianJiangChipNum. After 0.3 s, TweenBase.DoValueActing moves it
                        // toward the fill for the current count. When all chips are held, the
                        // success screen opens 0.6 s after that animation starts.
                        Img_PlayerMask.fillAmount = (allChipNum-Singleton<IdiomModel>.Instance.CurDianJiangChipNum)/allChipNum;
                        ManagerMediator.TaskQueueManager.DelayAction(() =>
                        {
                            TweenBase.DoValueActing(value =>
                            {
                                Img_PlayerMask.fillAmount = value;
                            }, (allChipNum - Singleton<IdiomModel>.Instance.CurDianJiangChipNum) / allChipNum,
                            (allChipNum - curHeroChipNum) / allChipNum, 0.5f);
                            if (allChipNum == curHeroChipNum)
                            {
                                ManagerMediator.TaskQueueManager.DelayAction(() =>
                                {
                                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                                    {
                                        UIName = UIDefine.Name.IdiomGetHeroSuccess,
                                        ShowParams = new object[] { templateId}
                                    });
                                }, .6f);
                            }
                        }, 0.3f);
                    }
                    
                    Name.text = template.RenWuName + "  " + curHeroChipNum + "/" + template.ChipNum;
                }
                
                // Having a friend means having any chip entry for it, even before all chips are
                // collected; this chooses between the full icon and a silhouette.
                isHave = Singleton<IdiomModel>.Instance.GodFriendsChipNum.ContainsKey(template.TemplateId);
                GameObjectHelper.SetActiveSilent(NoXianYou.gameObject,!isHave);
                GameObjectHelper.SetActiveSilent(HaveXianYou.gameObject,isHave);
                if (isHave)
                {      
                    Singleton<IdiomModel>.Instance.SetIdiomXianYouIcon(Player, template.Type,template.RenWu, "");
                }
                else
                {
                    Singleton<IdiomModel>.Instance.SetIdiomXianYouIcon(NoXianYou, template.Type,template.RenWu, 
                        "JianYing");
                }
            }

            // Cells carrying a title, and the rest of the first row of their type, sit at DownPos;
            // later rows sit at UpPos. Example with titleIndex 4 and maxPerLine 3: cells 4–6 go
            // down and cell 7 goes up.
            Content.anchoredPosition = isShowTitile || index < titleIndex + maxPerLine ? DownPos.anchoredPosition : UpPos.anchoredPosition;
            // isKaiFang, template and isHave are captured at this Refresh, so a click acts on the
            // state as of the last refresh.
            ClickSelect.OnClickDelegate = (go, data) =>
            {
                if (!isKaiFang)
                {
                    return;
                }
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.IdiomXianYouInfo,
                    ShowParams = new object[] { template, isHave}
                });
            };
        }
    }
}

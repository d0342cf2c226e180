/*
 * Runs a card-draw panel that spends a stored count of draws and awards hero fragments. PlayEffect
 * spends one draw and starts the card turn. The index that the LotteryControl reports back goes to
 * OpenCard, which picks a hero by weight through GetRandomHeroChipID and credits its fragments via
 * DrawCardEvent. When no hero can be picked, OpenCard opens a gold reward panel instead. Extra
 * draws come from BuyEvent, which costs gold, or from FreeGetEvent, which shows a video; both end
 * in showAdSuccess.
 */
using System.Collections;
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomDianJiangTaiUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Quit")]
        public EventTriggerListener Quit;
        [AutoUIInject("Panel/Start")]
        public EventTriggerListener Btn_Start;
        [AutoUIInject("Panel/GetCardInfo")]
        public GameObject GetCardInfo;
        [AutoUIInject("Panel/GetCardInfo/GetCard")]
        public EventTriggerListener GetCard;
        [AutoUIInject("Panel/GetCardInfo/Card")]
        public RectTransform GetCardRect;
        /// <summary>
        /// Same node as GetCardRect; this tween plays the reveal of the won card.
        /// </summary>
        [AutoUIInject("Panel/GetCardInfo/Card")]
        public Tween GetCardTween;
        [AutoUIInject("Panel/GetCardInfo/Card/Name")]
        public Text txt_cardName;
        [AutoUIInject("Panel/GetCardInfo/Card/Chip")]
        public Text txt_cardNum;
        [AutoUIInject("NoTimesPanel")]
        public GameObject NoTimesPanel;
        [AutoUIInject("NoTimesPanel/Btn_Money")]
        public EventTriggerListener Btn_Gold;
        [AutoUIInject("NoTimesPanel/Btn_Video")]
        public EventTriggerListener Btn_Video;
        [AutoUIInject("NoTimesPanel/Close")]
        public EventTriggerListener Btn_Close;
        [AutoUIInject("Panel/Times")]
        public Text txt_Times;
        [AutoUIInject("Panel/Gold/Value")]
        public Text txt_Gold;
        [AutoUIInject("Panel/Card")]
        public LotteryControl Card;
        /// <summary>
        /// The three card tweens, indexed by the same 0–2 index that the lottery reports to
        /// OpenCard.
        /// </summary>
        [AutoUIInject("Panel/Card/Card?", 0, 3)]
        public Tween[] Cards;

        /// <summary>
        /// Set inside OpenCard's condition to the drawn row's HeroId, even when the hero then fails
        /// the ownership check.
        /// </summary>
        public int curHeroChipId = 0;

        /// <summary>
        /// The drawn row's PosY, stored on every successful draw for code outside this method to
        /// read.
        /// </summary>
        public int PosY;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            GetCardInfo.SetActive(false);
            NoTimesPanel.SetActive(false);
            // Both hidden panels are reset before the counters are shown, so reopening the view
            // never starts with a stale result or purchase panel.
            RefreshTimes(Model.RemainTimesDianJiangTai);
            RefreshGoldInfo();
            // The lottery has three slots, matching the three Cards tweens and the three x
            // positions used in OpenCard.
            Card.Init(3, index =>
            {
                OpenCard(index);
            });
        }

        public void RefreshTimes(int num)
        {
            txt_Times.text = ManagerMediator.TextDict.GetString(TextDictType.RemainTimes, num);
        }

        public void RefreshGoldInfo()
        {
            txt_Gold.text = Model.Gold.ToString();
        }

        /// <summary>
        /// 添加神将碎片
        /// </summary>
        /// <param name="templateId"></param>
        public void DrawCardEvent(int templateId, int count)
        {
            // A hero with no entry gets one of exactly count. An existing entry grows only while
            // it is at or below the table's ChipNum. The check runs before adding, so with ChipNum
            // 10, a current 10 and a count of 3, the result is 13.
            if (Model.GodFriendsChipNum.ContainsKey(templateId))
            {
                if (Model.GodFriendsChipNum[templateId] <= ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(templateId).ChipNum)
                {
                    Model.GodFriendsChipNum[templateId] += count;
                    Model.SaveData();
                }
            }
            else
            {
                Model.GodFriendsChipNum.Add(templateId, count);
                Model.SaveData();
            }
        }

        /// <summary>
        /// 获取英雄碎片ID
        /// </summary>
        /// <returns></returns>
        private int GetRandomHeroChipID()
        {
            var index = -1;
            // Returns -1 without rolling once HeroIds holds at least as many ids as the table has
            // rows.
            if (Model.HeroIds.Count >= ManagerMediator.DataManager.GetTableRowCount<TableTemplateDianJiang>())
                return index;
            // Rolls again until some row is chosen, because a roll can pass only rows whose heroes
            // are already owned.
            while (index == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateDianJiang>(index).Weight <= 0)
            {
                var random = UnityEngine.Random.Range(0, TableTemplateDianJiang.WeightTotle);//获取[0 -   总的权重值）的随机数

                var wight = 0;
                var isDone = false;
                //循环
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateDianJiang>(tableRow =>
                {
                    if (tableRow.Weight <= 0) return;
                    wight += tableRow.Weight;
                    // isDone keeps later rows from overwriting the first match, since the foreach
                    // cannot break early.
                    if (!isDone && wight > random && !Model.GodFriends.Contains(tableRow.HeroId))
                    {
                        index = tableRow.TemplateId;
                        isDone = true;
                    }
                });
            }
            return index;
        }

        /// <summary>
        /// 抽卡
        /// </summary>
        public void PlayEffect()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.LevelUp);
            // The draw is spent and saved before the animation starts, so closing the panel
            // mid-turn still counts it.
            Model.RemainTimesDianJiangTai--;
            Model.SaveData();
            RefreshTimes(Model.RemainTimesDianJiangTai);

            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomRefreshDianJiangTaiRedPointSignal.Dispatch();
            // Starts the turn with a random target slot of 0, 1 or 2, because the int Range
            // excludes its upper bound.
            Card.StartTurn(5, UnityEngine.Random.Range(0, 3));
        }

        /// <summary>
        /// 抽取
        /// </summary>
        /// <param name="index"></param>
        public void OpenCard(int index)
        {
            var templateId = GetRandomHeroChipID();
            int heroId;
            // Both assignments happen inside the condition and run only when templateId is not -1.
            if (templateId != -1&&(heroId = curHeroChipId = ManagerMediator.DataManager.GetTableData<TableTemplateDianJiang>(templateId).HeroId) > 0 && !Model.GodFriends.Contains(heroId))
            {
                var leadShip = ManagerMediator.DataManager.GetTableData<TableTemplateDianJiang>(templateId);
                // Records the fragment count from before this draw; DrawCardEvent then adds to it.
                Model.CurDianJiangChipNum = Model.GodFriendsChipNum.ContainsKey(heroId) ? Model.GodFriendsChipNum[heroId] : 0;
                DrawCardEvent(heroId, leadShip.Count);
                GetCardInfo.SetActive(true);
                var godFriends = ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(heroId);
                txt_cardName.text = godFriends.RenWuName;
                txt_cardNum.text = godFriends.RenWuName + "碎片x" + leadShip.Count;
                // Places the won card over its slot: index 0, 1 and 2 give x = -230, 0 and 230.
                GetCardRect.anchoredPosition = new Vector2(-230 + 230 * index, 0);
                PosY = leadShip.PosY;
                Cards[index].PerformActing();
                // The scale is reset before the tween plays, so every reveal starts from full
                // size.
                GetCardRect.localScale = Vector3.one;
                GetCardTween.PerformActing();
                // After 0.6 s the flipped slot card is restored to full scale.
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    Cards[index].GetComponent<RectTransform>().localScale = Vector3.one;
                }, 0.6f);
            }
            else
            {
                // The fallback when no hero can be picked: it opens the success panel with the
                // configured gold amount, cast to float.
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new UI.OpenUICommand.CommandParam()
                {
                    UIName = UI.UIDefine.Name.IdiomGetSomethingSuccess,
                    ShowParams = new object[] {1,(float)ManagerMediator.DataManager.ConfigManager.GameConstantsConfig.DIAN_JIANG_NOT_WU_JIANG_GIVE_GOLD_NUM },
                });
                RefreshGoldInfo();
            }
        }

        /// <summary>
        /// 钱购买
        /// </summary>
        public void BuyEvent()
        {
            // Exactly 300 gold is enough; anything less only shows a prompt.
            if (300 > Model.Gold)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.GoldNoEnough));
                return;
            }
            // The deduction is saved later, by the SaveData call in showAdSuccess.
            Model.Gold -= 300;
            RefreshGoldInfo();
            showAdSuccess();
        }

        /// <summary>
        /// 广告 购买
        /// </summary>
        public void FreeGetEvent()
        {
            // Only the completion callback is passed; the null argument leaves the other outcome
            // without a handler here.
            Singleton<NewerRedCoinModel>.Instance.ShowVideNormal(()=>showAdEnd() , null, "buyDianJiangNum", NewerRedCoinModel.VideoType.NORMAL);
        }
        /// <summary>
        /// 广告结束
        /// </summary>
        private void showAdEnd()
        {
            StartCoroutine(DelayCall());
        }

        IEnumerator DelayCall()
        {
            // Waits half a second after the video before granting the draw.
            yield return new WaitForSeconds(.5f);
            showAdSuccess();
        }

        /// <summary>
        /// 广告回来的事件
        /// </summary>
        private void showAdSuccess()
        {
            // 上报奖励
            AllSDKManager.RewardReport("rewardSuccess","buyDianJiangNum");
            
            // Shared by both purchase paths: it adds one draw, saves, and closes the purchase
            // panel.
            Model.RemainTimesDianJiangTai++;
            Model.SaveData();
            RefreshTimes(Model.RemainTimesDianJiangTai);
            NoTimesPanel.SetActive(false);
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomRefreshDianJiangTaiRedPointSignal.Dispatch();
        }
    }
}

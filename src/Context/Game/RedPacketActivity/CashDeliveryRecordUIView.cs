/*
 * Shows the player's cash payout history. On show it copies the totals from the red packet model,
 * where cash is stored in hundredths and shown with two decimals. It then loads the row prefab,
 * clears the scroll list and adds one row per record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryRecordUIView : RedPacketActivityBaseUIView
    {
        [AutoUIInject("Close")] public EventTriggerListener Quit;

        [AutoUIInject("Scroll View/Viewport/Content")] public Transform ScrollContent;

        [AutoUIInject("PlayerCashInfo/TotalTimes/Value")]
        public LinkImageText TotalTimesValue;

        [AutoUIInject("PlayerCashInfo/TotalNum/Value")]
        public LinkImageText TotalNumValue;
        
        /// <summary>
        /// Points at the model's record list, refreshed on each show; RefreshUI reads it when the
        /// prefab load finishes.
        /// </summary>
        private List<RedDispatchRecordData> recordDatas;

        protected override void InitAfterShow()
        {
            recordDatas = Singleton<RedPacketActivityModel>.Instance.redDispatchData.recordDatas;
            TotalTimesValue.text = Singleton<RedPacketActivityModel>.Instance.redDispatchData.userInfo.totalDispatchTimes.ToString();
            // The amount is divided by 100 and formatted with two decimals, so 1234 becomes 12.34
            // followed by the currency suffix.
            TotalNumValue.text =
                (Singleton<RedPacketActivityModel>.Instance.redDispatchData.userInfo.totalDispatchCashValue / 100f).ToString("f2") + "元";

            RefreshUI();
     
            base.InitAfterShow();
        }
        

        public void RefreshUI()
        {
            RInstancePrefabLoader.Load(PathUtils.CashDeliveryRecordElementView,
                true, null, (isOK, resultObject) =>
                {
                    // If the load fails, the existing rows are left as they are.
                    if (isOK)
                    {
                        GameObject targetAsset = resultObject as GameObject;
                        // Old rows are removed before new ones are added, so repeated refreshes
                        // don't stack duplicates. Destroy takes effect at frame end, so childCount
                        // does not shrink during the loop.
                        for (int i = 0; i < ScrollContent.childCount; i++)
                        {
                            GameObject.Destroy(ScrollContent.GetChild(i).gameObject);
                        }
                        foreach (RedDispatchRecordData data in recordDatas)
                        {
                            GameObject element = GameObjectHelper.Instantiate(targetAsset, ScrollContent);
                            element.transform.Find("Time").GetComponent<LinkImageText>()
                                .text = data.timeStr;
                            // cashValueStr is parsed to a float and then scaled the same way as
                            // the total, so "250" shows as 2.50.
                            element.transform.Find("CashNum").GetComponent<LinkImageText>()
                                .text = (StringUtils.ToFloat(data.cashValueStr) / 100f).ToString("f2") + "元";
                        }
                    }
                });
        }
    }
}

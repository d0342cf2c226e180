/*
 * Shows the top-ten ranking for the red-packet dispatch and the player's own line. InitAfterShow
 * reads the model's dispatch data, resets the player's round totals when the stored round id
 * differs from the model's most recent one, fills the header texts and starts loading the row
 * prefab. RefreshUI does nothing until that prefab's pool exists, then rebuilds the rows from
 * GetTopTenRankData. While the dispatch state is Opening it reruns every five seconds; otherwise
 * it runs once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.Context.Game.Idiom;

using UnityEngine.Events;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryRankUIView : RedPacketActivityBaseUIView
    {
        [AutoUIInject("Close")]
        public EventTriggerListener Quit;
        [AutoUIInject("Scroll View/Viewport/Content")]
        public Transform ScrollContent;

        [AutoUIInject("PlayerCashInfo/DetailContent/IndexTxt")]
        public LinkImageText IndexTxt;
        [AutoUIInject("PlayerCashInfo/DetailContent/UserID")]
        public LinkImageText UserID;
        [AutoUIInject("PlayerCashInfo/DetailContent/CashNumTxt")]
        public LinkImageText CashNumTxt;
        [AutoUIInject("RoundTipTxt")]
        public LinkImageText RoundTipTxt;

        /// <summary>
        /// Public so the mediator can stop the loop on remove.
        /// </summary>
        public Coroutine refreshCoroutine;
        private List<RedDispatchRankData> rankDatas;
        private PrefabPool prefabPool;
        /// <summary>
        /// Set only in the prefab load callback; RefreshUI bails out while it is false.
        /// </summary>
        private bool isAssetReady = false;
        private RedDispatchData dispatchData;
        private RedDispatchRoundData roundData;
        protected override void InitAfterShow()
        {
            dispatchData = Singleton<RedPacketActivityModel>.Instance.redDispatchData;
            roundData = dispatchData.roundDatas[dispatchData.currentRound];
            UserID.text = "用户：" + dispatchData.userInfo.userID;
            // A different round id means the stored totals belong to an older round, so they are
            // zeroed before display.
            if (dispatchData.userInfo.recentlyRoundStr != Singleton<RedPacketActivityModel>.Instance.GetRecentlyRoundID())
            {
                dispatchData.userInfo.recentlyRoundStr = Singleton<RedPacketActivityModel>.Instance.GetRecentlyRoundID();
                dispatchData.userInfo.recentlyRoundTotalDispatchCashValue = 0;
                dispatchData.userInfo.recentlyRoundTotalDispatchTimes = 0;
            }
            // The stored value is in hundredths: 1234 / 100f gives 12.34, shown as "+12.34元".
            CashNumTxt.text = "+" + (dispatchData.userInfo.recentlyRoundTotalDispatchCashValue / 100f).ToString("f2") + "元";
            // Placeholder rank until RefreshUI finds the player among the top ten.
            IndexTxt.text = "99+";
            SetRoundTip();
            CreatePrefabPool();
            if (dispatchData.state == RedDispatchState.Opening)
            {
                // Stopping any earlier loop keeps a repeated show from running two refresh loops.
                if (refreshCoroutine != null)
                {
                    ContextEntranceUtils.StaticStopCoroutine(refreshCoroutine);
                }
                refreshCoroutine = ContextEntranceUtils.StaticStartCoroutine(RefreshEnumerator()); 
            }
            else
            {
                RefreshUI();
            }
            base.InitAfterShow();
        }
        private void SetRoundTip()
        {
            // Defaults to the current round. In the Waiting state the model's last round start
            // time and index are used instead. The index is zero-based, so round 2 is shown as 3.
            DateTime dateTime = ManagerMediator.SystemTimeManager.ConvertIntDateTime(dispatchData.roundDatas[dispatchData.currentRound].startTime);
            int round = dispatchData.currentRound;
            if(dispatchData.state == RedDispatchState.Waiting)
            {
                dateTime = Singleton<RedPacketActivityModel>.Instance.GetLastRoundStartTime();
                round = Singleton<RedPacketActivityModel>.Instance.GetLastRound();
            }
            RoundTipTxt.text = string.Format("{0}年{1}月{2}日 {3}点 第{4}期", dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, round+1);
        }
        private void CreatePrefabPool()
        {
            GameObject targetAsset = null;
            // The pool and the ready flag are set only when the load reports success.
            RInstancePrefabLoader.Load(PathUtils.CashDeliveryDetailRankElementView, true, null, (isOK, resultObject) =>
            {
                if (isOK)
                {
                    targetAsset = resultObject as GameObject;
                    prefabPool = ManagerMediator.PrefabPoolManager.NewPrefabPool(targetAsset);
                    isAssetReady = true;
                }
            });
        }

        IEnumerator RefreshEnumerator()
        {
            while (true)
            {
                RefreshUI();
                yield return new WaitForSeconds(5f);
            }
        }

        private void RefreshUI()
        {
            if (!isAssetReady)
            {
                return;
            }

            rankDatas = Singleton<RedPacketActivityModel>.Instance.GetTopTenRankData();
            // Object.Destroy is deferred to the end of the frame, so childCount and GetChild stay
            // stable while this loop runs.
            for (int i = 0; i < ScrollContent.childCount; i++)
            {
                UnityEngine.Object.Destroy(ScrollContent.GetChild(i).gameObject);
            }
            // Reset on each refresh so a player who drops out of the top ten goes back to "99+".
            IndexTxt.text = "99+";
            foreach (var item in rankDatas)
            {
                // Rows spawn asynchronously, and each callback captures its own item. Rows can
                // appear after this loop has finished.
                ContextEntranceUtils.StaticStartCoroutine(prefabPool.SpawnAsync(true, ScrollContent, (go) =>
                 {
                     // The index is zero-based. Below 3 the medal image is shown and the number
                     // text hidden; otherwise the text shows index + 1, so index 7 reads "8".
                     if (item.index < 3)
                     {
                         Image IndexImg = go.transform.Find("DetailContent/IndexImg").GetComponent<Image>();
                         switch (item.index)
                         {
                             case 0:
                                 RSpriteLoader.SetSprite(IndexImg, SpriteId.Icon_PaiHangBang_1, false);
                                 break;
                             case 1:
                                 RSpriteLoader.SetSprite(IndexImg, SpriteId.Icon_PaiHangBang_2, false);

                                 break;
                             // Covers index 2 and any other value below 3 that is neither 0 nor 1.
                             default:
                                 RSpriteLoader.SetSprite(IndexImg, SpriteId.Icon_PaiHangBang_3, false);
                                 break;
                         }
                         GameObjectHelper.SetActiveSilent(IndexImg.gameObject, true);
                         GameObjectHelper.SetActiveSilent(go.transform.Find("DetailContent/IndexTxt").gameObject, false);
                     }
                     else
                     {
                         LinkImageText IndexTxt = go.transform.Find("DetailContent/IndexTxt").GetComponent<LinkImageText>();
                         IndexTxt.text = (item.index + 1).ToString();
                         GameObjectHelper.SetActiveSilent(IndexTxt.gameObject, true);
                         GameObjectHelper.SetActiveSilent(go.transform.Find("DetailContent/IndexImg").gameObject, false);
                     }
                     go.transform.Find("DetailContent/UserID").GetComponent<LinkImageText>().text = "用户：" + item.userID;
                     // This value is formatted to two decimals directly, without the division by
                     // 100 used for the header.
                     go.transform.Find("DetailContent/CashNumTxt").GetComponent<LinkImageText>().text = "+" + item.userCashNum.ToString("f2") + "元";
                                      
                 }
                 ));

                // The header rank is set here, outside the spawn callback, so it updates at once.
                if (item.userID == dispatchData.userInfo.userID)
                {
                    IndexTxt.text = (item.index + 1).ToString();
                }
            }
        }
    }
}

/*
 * The fail popup view exposes only the injected close button, and showing it adds nothing beyond
 * the base InitAfterShow.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine.UI;


namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryFailUIView : RedPacketActivityBaseUIView
    {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        [AutoUIInject("RedBg/Close")]
        public EventTriggerListener Quit;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
        }
    }
}

/*
 * Main screen view: it injects the close, record, rank and help buttons plus the round element
 * array. After the base show logic, it gives each round element its array index through Init.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryMainUIView : RedPacketActivityBaseUIView
    {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        [AutoUIInject("Close")]
        public EventTriggerListener Quit;

        /// <summary>
        /// 记录按钮
        /// </summary>
        [AutoUIInject("Panel/Title/Record")]
        public EventTriggerListener Record;

        /// <summary>
        /// 排行榜按钮
        /// </summary>
        [AutoUIInject("Panel/Title/Rank")]
        public EventTriggerListener Rank;

        /// <summary>
        /// 帮助按钮
        /// </summary>
        [AutoUIInject("Panel/Title/Discribe")]
        public EventTriggerListener Discribe;

        /// <summary>
        /// 轮数
        /// </summary>
        [AutoUIInject("Panel/Rounds/RoundElement?", 0, 3)]
        public TimeElementView[] RoundElements;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Each element gets its position, so the third element is initialised with 2.
            for (int i = 0; i < RoundElements.Length; i++)
            {
                RoundElements[i].Init(i);
            }

        }
    }
}

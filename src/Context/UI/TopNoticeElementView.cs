/*
 * Holds the widgets of one top notice row: a player's avatar with its frame and faction mark, the
 * name, VIP text, message text and a join trigger. Each field carries AutoUIInject so the
 * AutoInjectUI base can bind it.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;

namespace com.bribevex.Context.UI
{
    public class TopNoticeElementView : AutoInjectUI
    {
        //玩家头像
        [AutoUIInject]
        public Image img_icon;
        //玩家头像外圈
        [AutoUIInject]
        public Image img_border;
        //玩家头像阵营
        [AutoUIInject]
        public Image img_zhenYing;
        //玩家姓名
        [AutoUIInject]
        public Text txt_name;
        //玩家vip等级 vip内容
        [AutoUIInject]
        public Text txt_vip;
        //文字内容
        [AutoUIInject]
        public Text txt_content;
        //点击按钮
        [AutoUIInject]
        public EventTriggerListener JionButton;

        public void InitUiInfo(string conent)
        {
        }
    }
}

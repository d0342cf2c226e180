/*
 * Shows a scrollable panel of localized text chosen by the MessageTextBoxType in show parameter 0.
 * Each type maps to a language id. That content is split on '|', and the pieces go into the
 * WarningTipText labels in order. Labels with no piece are deactivated, and Content's children are
 * then re-sorted vertically. A type with no id logs an error and leaves the labels untouched.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageTextBoxUIView : UIBaseUIView
    {
        public enum MessageTextBoxType
        {
            CenterCity,
            Warning,
            MingJiang_Warning,
            ZhuangJiaConster_Warning,
            BossMaQiNuo_Warning,
            TankZhiHuan,
            NvShen,
            JiFenDuiHuan,
            World,
            YuanShuai,
            ZhenYing,
            TeJiZhiHuan,

            FanJiZhan,
            BeiSai,
            KuaFuSai,
            ZhanDiRanking,
            TuanXiao,
            JiaLiNingGuiZeShuoMing,
            JiaLiNingChanLiangAdd,
            BattlefieldAdviser,
            QuartetForHegemony,
        }

        [AutoUIInject] public EventTriggerListener Quit;
        
        [AutoUIInject("Panel/Scroll View/Viewport/Content")] public RectTransform Content;
        
        [AutoUIInject("Panel/Scroll View/Viewport/Content/WarningTipText?", 0, 2)] public Text[] WarningTipTexts;

        /// <summary>
        /// CenterCity, YuanShuai and ZhenYing share 44025 and so show the same text; a new enum
        /// member needs an entry here, or SetText logs an error and returns.
        /// </summary>
        public static Dictionary<MessageTextBoxType, int> LanguageIds = new Dictionary<MessageTextBoxType, int>()
        {
            { MessageTextBoxType.CenterCity, 44025 },
            { MessageTextBoxType.Warning, 44007 },
            { MessageTextBoxType.MingJiang_Warning, 44008 },
            { MessageTextBoxType.ZhuangJiaConster_Warning, 44010 },
            { MessageTextBoxType.BossMaQiNuo_Warning, 44009 },
            { MessageTextBoxType.TankZhiHuan, 44011 },
            { MessageTextBoxType.NvShen, 44015 },
            { MessageTextBoxType.JiFenDuiHuan, 44012 },
            { MessageTextBoxType.World, 44013 },
            { MessageTextBoxType.YuanShuai, 44025 },
            { MessageTextBoxType.ZhenYing, 44025 },
            { MessageTextBoxType.TeJiZhiHuan, 44017 },
            { MessageTextBoxType.FanJiZhan, 44022 },
            { MessageTextBoxType.BeiSai, 44018 },
            { MessageTextBoxType.KuaFuSai, 44019 },
            { MessageTextBoxType.ZhanDiRanking, 44023 },
            { MessageTextBoxType.TuanXiao, 44024 },
            { MessageTextBoxType.JiaLiNingGuiZeShuoMing, 44026 },
            { MessageTextBoxType.JiaLiNingChanLiangAdd, 44027 },
            { MessageTextBoxType.BattlefieldAdviser, 44028 },
            { MessageTextBoxType.QuartetForHegemony, 44033 },
        };

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Warning is passed as the fallback value for parameter 0.
            MessageTextBoxType type = ShowParams.GetParam(0, MessageTextBoxType.Warning);
            SetText(type);
        }

        public void SetText(MessageTextBoxType type)
        {
            if (!LanguageIds.ContainsKey(type))
            {
                LogManager.LogError("LanguageIds not type: ", type, "  please add!!");
                return;
            }

            var languages = LanguageManager.ToContent(LanguageIds[type]).Split('|');
            // Example: content "a|b" with three labels sets labels 0 and 1 and hides label 2;
            // pieces beyond the label count are dropped.
            for (int i = 0; i < WarningTipTexts.Length; i++)
            {
                if (i < languages.Length)
                {
                    LanguageManager.SetText(WarningTipTexts[i], languages[i]);
                }

                WarningTipTexts[i].gameObject.SetActiveSilent(i < languages.Length);
            }

            Content.SortChildrenPositionVertically(true);
        }
    }
}

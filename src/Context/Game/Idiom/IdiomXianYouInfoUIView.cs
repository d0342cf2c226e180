/*
 * Fills a detail panel for one TableTemplateGodFriends row, passed as the first show parameter,
 * with a completion flag as the second. The flag chooses between the full portrait and the
 * JianYing silhouette icon. Name and description are set next, then the description block is
 * resized before the content is re-stacked.
 */
using System;
using Spine.Unity;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomXianYouInfoUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Cancel")]
        public EventTriggerListener Cancel;

        [AutoUIInject("Panel/HaveXianYou")]
        public GameObject HaveXianYou;

        [AutoUIInject("Panel/HaveXianYou/Player")]
        public Image Player;

        [AutoUIInject("Panel/NoXianYou")]
        public Image NoXianYou;

        [AutoUIInject("Panel/Name/Value")]
        public Text Name;

        [AutoUIInject("Panel/Info/Viewport/Content/RenWuXiaoZhuan/Info")]
        public Text Info;

        [AutoUIInject("Panel/Info/Viewport/Content")]
        public RectTransform Content;

        [AutoUIInject("Panel/Info/Viewport/Content/RenWuXiaoZhuan/Title")]
        public RectTransform RenWuZiaoZhuanTitle;

        [AutoUIInject("Panel/Info/Viewport/Content/RenWuXiaoZhuan")]
        public RectTransform RenWuZiaoZhuan;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            TableTemplateGodFriends template = ShowParams.GetParam<TableTemplateGodFriends>(0);
            bool isFinish = ShowParams.GetParam<bool>(1);

            GameObjectHelper.SetActiveSilent(HaveXianYou, isFinish);
            GameObjectHelper.SetActiveSilent(NoXianYou.gameObject, !isFinish);
            if (isFinish)
            {
                // An empty variant string loads the plain icon; the other branch passes JianYing.
                Model.SetIdiomXianYouIcon(Player, template.Type, template.RenWu, "");
            }
            else
            {
                Model.SetIdiomXianYouIcon(NoXianYou, template.Type, template.RenWu, "JianYing");
            }
            Name.text = template.RenWuName;
            Info.text = StringUtils.TransformString(template.RenWuDesc);
            Info.rectTransform.sizeDelta = new Vector2(Info.rectTransform.sizeDelta.x, Info.preferredHeight);
            // The section's height is the resized text plus its title: text of 120 and a title of
            // 40 give 160.
            RenWuZiaoZhuan.sizeDelta = new Vector2(RenWuZiaoZhuan.sizeDelta.x, Info.rectTransform.sizeDelta.y + RenWuZiaoZhuanTitle.sizeDelta.y);
            // Runs after both resizes so the stacking uses the new heights.
            RectTransformHelper.SortChildrenPositionVertically(Content);
        }

    }
}

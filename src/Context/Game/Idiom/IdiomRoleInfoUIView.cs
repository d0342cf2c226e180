/*
 * Fills a detail panel for one TableTemplateRole row, passed as the first show parameter, with a
 * completion flag as the second. The row's Type picks between the role branch and the home branch,
 * and the flag picks the finished or silhouette variant within that branch. Name and description
 * text are set next, then the description is resized to fit its text and the content is
 * re-stacked.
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
    public class IdiomRoleInfoUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Cancel")]
        public EventTriggerListener Cancel;

        [AutoUIInject("Panel/Role")]
        public GameObject Role;

        [AutoUIInject("Panel/Role/HaveRole")]
        public GameObject HaveRole;
        [AutoUIInject("Panel/Role/HaveRole/Player")]
        public SkeletonGraphic PlayerSpine;

        [AutoUIInject("Panel/Role/NoRole")]
        public Image NoRole;

        [AutoUIInject("Panel/Home")]
        public GameObject Home;

        [AutoUIInject("Panel/Home/HaveHome")]
        public Image HaveHome;

        [AutoUIInject("Panel/Home/NoHome")]
        public Image NoHome;

        [AutoUIInject("Panel/Info/Viewport/Content/Title")]
        public RectTransform Title;

        [AutoUIInject("Panel/Info/Viewport/Content/Title/Name")]
        public Text Name;

        [AutoUIInject("Panel/Info/Viewport/Content")]
        public RectTransform Content;

        [AutoUIInject("Panel/Info/Viewport/Content/Info")]
        public Text Info;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            TableTemplateRole template = ShowParams.GetParam<TableTemplateRole>(0);
            bool isFinish = ShowParams.GetParam<bool>(1);
            // Any type other than PLAYER takes the home branch. Example: a PLAYER row with the
            // flag false shows Role and NoRole, hides Home and HaveRole, and loads the Player icon
            // with the JianYing variant at the row's level.
            bool isRole = template.Type == IdiomYangChengType.PLAYER;
            GameObjectHelper.SetActiveSilent(Role, isRole);
            GameObjectHelper.SetActiveSilent(Home, !isRole);
            if (isRole)
            {
                GameObjectHelper.SetActiveSilent(HaveRole, isFinish);
                GameObjectHelper.SetActiveSilent(NoRole.gameObject, !isFinish);
                if (isFinish)
                {
                    // Only a finished role uses an animated spine; every other case sets a static
                    // icon chosen by level.
                    Model.SetYangChengSpine(PlayerSpine, template.Level);
                }
                else
                {
                    Model.SetYangChengIcon(NoRole, "Player", "JianYing", template.Level);
                }
            }
            else
            {
                GameObjectHelper.SetActiveSilent(HaveHome.gameObject, isFinish);
                GameObjectHelper.SetActiveSilent(NoHome.gameObject, !isFinish);

                if (isFinish)
                {
                    Model.SetYangChengIcon(HaveHome, "Home", "Home", template.Level);
                }
                else
                {
                    Model.SetYangChengIcon(NoHome, "Home", "JianYing", template.Level);
                }
            }
            Name.text = template.Name;
            Info.text = StringUtils.TransformString(template.Desc);
            // The height is set to the text's preferred height so a long description is not
            // clipped; the width is kept.
            Info.rectTransform.sizeDelta = new Vector2(Info.rectTransform.sizeDelta.x, Info.preferredHeight);
            // Runs after the resize so the stacking sees Info's new height.
            RectTransformHelper.SortChildrenPositionVertically(Content);
        }

    }
}

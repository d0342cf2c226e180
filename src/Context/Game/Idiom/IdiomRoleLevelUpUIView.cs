/*
 * Lists every TableTemplateRole row of one growth type, given as the first show parameter, in a
 * scrolling list. InitAfterShow copies the rows, sorts them from the highest level to the lowest
 * and sets the title sprite. RefreshPanel then passes the rows and the model's current role or
 * home level to the nested scroll view, which builds one element per row and focuses a position
 * derived from that level.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomRoleLevelUpUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Cancel")]
        public EventTriggerListener Cancel;

        [AutoUIInject("Panel/Title")]
        public Image Title;

        [AutoUIInject("Panel/ScrollView")]
        public RoleScrollView ScrollView;

        IdiomYangChengType _type;
        List<TableTemplateRole> _templates;


        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            _type = ShowParams.GetParam<IdiomYangChengType>(0);
            // A new list is made so that sorting does not reorder the shared table list.
            _templates = new List<TableTemplateRole>(TableTemplateRole.RoleTemplates[_type]);
            _templates.Sort(
                delegate (TableTemplateRole a, TableTemplateRole b)
                {
                    return b.Level.CompareTo(a.Level);
                }
            );
            RSpriteLoader.SetSprite(Title, _type == IdiomYangChengType.PLAYER ? SpriteId.RenWuSheng : SpriteId.HomeFinishedUp, true);
            RefreshPanel();
        }

        /// <summary>
        /// Calling this again rebuilds the list with the model's current level, using the same
        /// sorted rows.
        /// </summary>
        public void RefreshPanel()
        {
            var level = _type == IdiomYangChengType.PLAYER ? Model.RoleLevel : Model.HomeLevel;
            ScrollView.Init(_templates, level);
        }

        public class RoleScrollView : UIScrollElementView
        {
            List<TableTemplateRole> _RoleTemplates;
            int _level;

            public RoleScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
                : base(elementViewTransform, onClickDelegate)
            { }

            public void Init(List<TableTemplateRole> RoleTemplates, int level)
            {
                _RoleTemplates = RoleTemplates;
                _level = level;
                // The fields are set before the wrap content is built because ElementCount and
                // OnInitializeElement read them. The focus argument is Count - level + 1, so 10
                // rows at level 3 give 8.
                InitUIWrapContent();
                ((UISmartScrollViewContent)UIWrapContent).Focus(RoleTemplates.Count - _level + 1);
            }

            public override string GetElementPrefabResourcePath()
            {
                return PathUtils.IdiomRoleLevelUpElementViewResourcePath;
            }

            public override int ElementCount()
            {
                return _RoleTemplates.Count;
            }

            public override void OnInitializeElement(GameObject go, int elementIndex, bool isRefresh = false)
            {
                // Null objects and out-of-range indexes are skipped.
                if (null == go || elementIndex < 0 || elementIndex >= ElementCount())
                {
                    return;
                }
                AutoInjectUI.TouchAutoInjectUI<IdiomRoleLevelUpElementView>(go).Refresh(_RoleTemplates[elementIndex], _level);
            }
        }
    }
}

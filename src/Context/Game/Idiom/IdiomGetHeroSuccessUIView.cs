/*
 * Fills the hero-obtained panel when it is shown: it reads a template id from the first show
 * parameter, looks up that TableTemplateGodFriends row, and applies the row's character spine and
 * name.
 */
using Spine.Unity;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomGetHeroSuccessUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Ok")]
        public EventTriggerListener Ok;

        [AutoUIInject("Panel/Name")]
        public Text Name;

        [AutoUIInject("Panel/Icon")]
        public SkeletonGraphic PlayerSpine;

       public int templateId;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Without a first parameter the id is -1, and that value goes to the table lookup
            // unchanged.
            templateId = ShowParams.GetParam<int>(0, -1);
            TableTemplateGodFriends template = ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(templateId);
            Singleton<IdiomModel>.Instance.SetIdiomXianYouSpine(PlayerSpine, template.RenWu);
            this.Name.text = template.RenWuName;
        }    
    }
}

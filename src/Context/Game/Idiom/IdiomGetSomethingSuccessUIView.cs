/*
 * Fills the reward-success popup from four show parameters: prize type, count, XunXian id and
 * word. It picks which title, icon, value, XianYou and word panels are visible. For a XunXian
 * XianYou prize it plays a timed reveal of the character from the TableTemplateGodFriends row.
 * Otherwise it shows the TableTemplateItem icon, name and count. Finally it grants the prize
 * through Model.AddItem unless a word string was passed, and plays the item-get sound.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;


using Spine.Unity;

using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.Gather;
using com.bribevex.Context.UI;
using com.bribevex.nativecode;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomGetSomethingSuccessUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Ok")] public EventTriggerListener Ok;
        [AutoUIInject("Panel/vfx_huodetexiao")] public GameObject Guang;
        [AutoUIInject("Panel/Icon")] public Image Icon;
        [AutoUIInject("Panel/Value")] public Text Value;
        [AutoUIInject("Panel/XunXianTitle")] public Image XunXianTitle;
        [AutoUIInject("Panel/XunXianTitle/Value")] public Text XunXianTitleTxt;
        [AutoUIInject("Panel/Title")] public GameObject Title;

        [AutoUIInject("Panel/XianYou")] public GameObject XianYou;
        [AutoUIInject("Panel/XianYou/Player")] public SkeletonGraphic PlayerSpine;
        [AutoUIInject("Panel/XianYou/PlayerEffect")] public GameObject PlayerEffect;
        [AutoUIInject("Panel/XianYou/PlayerEffect/vfx_shengji")] public GameObject PlayerEffectGo;

        [AutoUIInject("Panel/Word")] public GameObject Word;
        [AutoUIInject("Panel/Word/Value")] public Text WordText;


        /// <summary>
        /// True when show parameter 2 is above zero. It is recomputed on every show, so it reflects
        /// only the latest parameters.
        /// </summary>
        public bool IsXunXian = false;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // The parameter order is fixed: 0 is the int type, 1 the float count, 2 the XunXian id
            // and 3 the word string.
            int type = ShowParams.GetParam<int>(0);
            float count = ShowParams.GetParam<float>(1);
            int xunXianId = ShowParams.GetParam<int>(2);
            string word = ShowParams.GetParam<string>(3);

            // For example, xunXianId 0 gives false, so the plain Title is shown and XunXianTitle
            // is hidden. An id of 3 gives true and the reverse.
            IsXunXian = xunXianId > 0;

            GameObjectHelper.SetActiveSilent(XunXianTitle.gameObject, IsXunXian);
            GameObjectHelper.SetActiveSilent(Title, !IsXunXian);

            var isXianYou = type == (int)IdiomPrizeType.XianYou;
            GameObjectHelper.SetActiveSilent(XianYou, isXianYou);

            var isWord = type == (int)IdiomPrizeType.Word;
            GameObjectHelper.SetActiveSilent(Word, isWord);
            if (isWord) WordText.text = word;

            // haveWord looks only at the string, not at the type. A Word prize passed with an
            // empty string is therefore still granted by AddItem below.
            var haveWord = !string.IsNullOrEmpty(word);
            // Icon and Value show only for prizes that are neither XianYou nor Word.
            GameObjectHelper.SetActiveSilent(Icon.gameObject, !isXianYou && !isWord);
            GameObjectHelper.SetActiveSilent(Value.gameObject, !isXianYou && !isWord);

            if (IsXunXian)
            {
                RSpriteLoader.SetSprite(XunXianTitle, isXianYou ? SpriteId._成就新增文本_获得现有 : SpriteId._成就新增文本_解锁活动, true);
            }

            // Reveal timeline. At 0 s the level-up sound plays, the glow, spine and title text
            // hide, and the player effect shows. At 0.5 s the glow, spine and named title appear.
            // At 1.0 s the inner delay hides the effect again.
            if (IsXunXian && isXianYou)
            {
                var template = ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(xunXianId);
                // A missing template returns early, which skips both AddItem and the item-get
                // sound, so nothing is granted.
                if (template == null) return;
                ManagerMediator.AudioManager.PlayAudio(AudioId.LevelUp);
                GameObjectHelper.SetActiveSilent(Guang, false);
                GameObjectHelper.SetActiveSilent(PlayerEffect, true);
                GameObjectHelper.SetActiveSilent(PlayerEffectGo, true);
                GameObjectHelper.SetActiveSilent(PlayerSpine.gameObject, false);
                Model.SetIdiomXianYouSpine(PlayerSpine, template.RenWu);
                GameObjectHelper.SetActiveSilent(XunXianTitleTxt.gameObject, false);
                ManagerMediator.TaskQueueManager.DelayAction(()=> 
                {
                    GameObjectHelper.SetActiveSilent(Guang, true);
                    GameObjectHelper.SetActiveSilent(PlayerSpine.gameObject, true);  
                    ManagerMediator.TaskQueueManager.DelayAction(()=> 
                    {
                        GameObjectHelper.SetActiveSilent(PlayerEffectGo, false);
                        GameObjectHelper.SetActiveSilent(PlayerEffect, false);  
                    }, 0.5f);     
                    GameObjectHelper.SetActiveSilent(XunXianTitleTxt.gameObject, true);           
                    XunXianTitleTxt.text = ManagerMediator.TextDict.GetString(TextDictType.JieJiaoXianYou, template.RenWuName);
                }, 0.5f);
                // The report is sent at once, not after the delayed reveal.
                AllSDKManager.FriendReport("XianYou", template.RenWuName);
            }
            else
            {
                // This branch also handles XunXian prizes that are not XianYou, and Word prizes,
                // although their Icon stays hidden.
                GameObjectHelper.SetActiveSilent(Guang, true);
                // The prize type itself is used as the item table id.
                var tableDataCoinIdiomRole = ManagerMediator.DataManager.GetTableData<TableTemplateItem>((int)type);
                // A missing item row also returns before AddItem and the sound.
                if (tableDataCoinIdiomRole == null) return;
                RSpriteLoader.SetSprite(Icon, tableDataCoinIdiomRole.BigSpriteId, true);
                // The title text is set even when XunXianTitle is hidden, that is, when IsXunXian
                // is false.
                XunXianTitleTxt.text = ManagerMediator.TextDict.GetString(TextDictType.HuoDe, tableDataCoinIdiomRole.Name);
                LanguageManager.SetText(Value, ManagerMediator.TextDict.GetString(TextDictType.Multiply, count));
            }

            // Grant only when no word was given; the count and XunXian id are passed through
            // unchanged.
            if(!haveWord)
                Model.AddItem((int)type, count, xunXianId);
            

            ManagerMediator.AudioManager.PlayAudio(Common.AudioId.ItemGet);
        }


    }
}

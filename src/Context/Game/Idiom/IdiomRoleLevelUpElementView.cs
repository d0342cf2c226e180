/*
 * One row of the level-up list. Refresh styles the row by comparing its level with the player's
 * current level, and installs a click handler that opens the role info panel for that row.
 */
using Spine.Unity;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomRoleLevelUpElementView : AutoInjectUI
    {
        [AutoUIInject("Bg")]
        public Image Bg;
        [AutoUIInject("Bg")]
        public EventTriggerListener Click;

        [AutoUIInject("Bg/Name")]
        public Text Name;

        [AutoUIInject("Bg/Level")]
        public Text Level;

        [AutoUIInject]
        public Image Flag;

        [AutoUIInject]
        public GameObject JianTou;

        /// <summary>
        /// Hex colors for the name and level text in the finished, current and not-yet-reached
        /// states; the unfinished state uses one color for both texts.
        /// </summary>
        string _finishColor1 = "#7AB6EF";
        string _finishColor2 = "#7C93A3";
        string _NextColor1 = "#D6A615";
        string _NextColor2 = "#A76825";
        string _unFinishColor = "#898989";

        public void Refresh(TableTemplateRole role, int level)
        {
            // A FinishLevel of 0 hides both the arrow and the level text.
            GameObjectHelper.SetActiveSilent(JianTou, role.FinishLevel != 0);
            GameObjectHelper.SetActiveSilent(Level.gameObject, role.FinishLevel != 0);
            // Example at level 3: row level 2 is finished, 3 is current, and 4 is neither, so it
            // gets the unfinished sprites and grey text.
            bool isFinish = role.Level < level;
            bool IsCurrent = role.Level == level;
            RSpriteLoader.SetSprite(Bg, isFinish ? SpriteId.RoleLevelBgFinished : (IsCurrent ? SpriteId.RoleLevelBgCurrent : SpriteId.RoleLevelBgUnFinished));
            this.Name.text = StringUtils.FormatColor(role.Name, isFinish ? _finishColor1 : (IsCurrent ? _NextColor1 : _unFinishColor));
            Level.text = StringUtils.FormatColor(ManagerMediator.TextDict.GetString(TextDictType.FinishLevel, role.FinishLevel), isFinish ? _finishColor2 : (IsCurrent ? _NextColor2 : _unFinishColor));
            RSpriteLoader.SetSprite(Flag, isFinish ? SpriteId.RoleLevelFlagFinished : (IsCurrent ? SpriteId.RoleLevelFlagCurrent : SpriteId.RoleLevelFlagUnFinished));

            // Assignment replaces any earlier delegate, so refreshing a reused row does not stack
            // handlers. The second show parameter is also true for the current row, so the info
            // panel treats that row as completed.
            Click.OnClickDelegate = (go, data) => {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(
                    new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.IdiomRoleInfo,
                        ShowParams = new object[] { role, isFinish || IsCurrent }
                    }
                );
            };
        }
    }
}

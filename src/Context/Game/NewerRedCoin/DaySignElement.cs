/*
 * Draws one day cell of the seven-day sign-in strip. It compares the cell's 1-based index with the
 * signed-day count and today's sign status, both read from the NewerRedCoinModel singleton. From
 * that it picks the frame sprite, the title color and the Fade and Gou overlays.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class DaySignElement : AutoInjectUI
    {
        [AutoUIInject(true)] public Image Icon;
        [AutoUIInject("Fade")] public GameObject Fade;
        [AutoUIInject("Gou")] public GameObject Gou;
        [AutoUIInject("Text")] public Text titleText;

        /// <summary>
        /// _index is 1-based. With redPackCoinSignDays = 3, days 1–3 take the signed branch, day 4
        /// is the next day to sign, and days 5–7 take the last branch. The signed branch leaves
        /// titleText.color unchanged, so the cell keeps whatever color it had before.
        /// </summary>
        public void Refresh(int _index)
        {
            if(_index <= Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignDays)
            {
                RSpriteLoader.SetSprite(Icon ,SpriteId.Image_QianDao_XinXiKuang2);
                Fade.SetActiveSilent(true);
                Gou.SetActiveSilent(true);
            }
            else if(_index == Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignDays + 1)
            {
                // Status 1 makes the next day look like an ordinary cell, with the second frame
                // and the fixed RGB color. Otherwise it is highlighted with the first frame and
                // white text.
                if(Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.redPackCoinSignStatus == 1)
                {
                    RSpriteLoader.SetSprite(Icon ,SpriteId.Image_QianDao_XinXiKuang2);
                    titleText.color = new Color(161/255f , 110/255f , 64/255f , 1f);
                }
                else
                {
                    RSpriteLoader.SetSprite(Icon ,SpriteId.Image_QianDao_XinXiKuang1);
                    titleText.color = Color.white;
                }
                Fade.SetActiveSilent(false);
                Gou.SetActiveSilent(false);
            }
            else
            {
                RSpriteLoader.SetSprite(Icon ,SpriteId.Image_QianDao_XinXiKuang2);
                titleText.color = new Color(161/255f , 110/255f , 64/255f , 1f);
                Fade.SetActiveSilent(false);
                Gou.SetActiveSilent(false);
            }
        }
    }
}

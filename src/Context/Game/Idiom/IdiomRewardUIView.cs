/*
 * Shows a reward popup for one item. The item id and amount come from the show parameters, the
 * item table row supplies its name and big icon, and a native slot is shown while the popup is
 * open and cleaned on hide. Collecting, directly or after a successful video, clears the pending
 * random reward in IdiomModel, adds the item, closes the popup and shows a prompt.
 */
using UnityEngine;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using UnityEngine.UI;
using com.bribevex.Framework;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Context.Game.Idiom
{
	public class IdiomRewardUIView : IdiomBaseUIView
	{
		[AutoUIInject(new string[] { "Panel/Close" })]
		public EventTriggerListener Quit;

		[AutoUIInject(new string[] { "Panel/Title" })]
		public Text Title;

		[AutoUIInject(new string[] { "Panel/Icon" })]
		public Image Icon;

		[AutoUIInject(new string[] { "Panel/Ok" })]
		public EventTriggerListener Ok;

		int _id;

		int _count;

		TableTemplateItem _template = null;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();

			// Parameter 0 is the item id and parameter 1 is the base amount; GetJiangLi uses both.
			_id = ShowParams.GetParam<int>(0);
			_count = ShowParams.GetParam<int>(1);

			Model.ShowNative(250);

			_template = ManagerMediator.DataManager.GetTableData<TableTemplateItem>(_id);

			// With no table row, the title, icon and sound are skipped.
			if (_template == null)
			{
				return;
			}

			Title.text = ManagerMediator.TextDict.GetString(TextDictType.HuoDe, _count) + _template.Name;
			RSpriteLoader.SetSprite(Icon, _template.BigSpriteId, true);
			ManagerMediator.AudioManager.PlayAudio(AudioId.ItemGet);
        }

        protected override void OnHide()
        {
            base.OnHide();
			Model.CleanNative();
        }

		public void GetJiangLi(int count = 1)
		{
            Singleton<IdiomModel>.Instance.RandomRewardItemId = -1;
			Singleton<IdiomModel>.Instance.HasRandomReward = false;
			// The base amount is multiplied by count. An amount of 5 collected after a video
			// (count 2) adds 10, and the prompt also shows 10.
			Model.AddItem(_id, _count * count, -1);
			Singleton<IdiomModel>.Instance.HideRandomReward();
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
			Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.HuoDe, _count * count) + _template.Name);
			
		}

		public void ShowVideoEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

			Singleton<NewerRedCoinModel>.Instance.ShowVideNormal(ShowVideoSuccess, ShowVideoFail, "QiPao", NewerRedCoinModel.VideoType.NORMAL);
		}

		public void ShowVideoSuccess()
		{
			GetJiangLi(2);

		}

		public void ShowVideoFail()
		{

		}
	}
}

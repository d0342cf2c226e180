/*
 * Fills the turntable's icon and name slots from the TableTemplateZhuanPan table. Each row's item
 * id is looked up in the item table for its big icon, and the row's count becomes the slot text.
 * Rows whose item is missing leave their slot untouched.
 */
using UnityEngine;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using com.bribevex.Context.UI;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Idiom
{
	public class IdiomTurntableElementView : UIElementView
	{
		[AutoUIInject("Matters/MatterIconView?/Icon", 0, 8)]
		public Image[] Icons;

		[AutoUIInject("Matters/MatterIconView?/Name", 0, 8)]
		public Text[] Names;

		public IdiomTurntableElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
		{

		}

		public void Init()
        {
			ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateZhuanPan>(tableRow =>
			{
				// TemplateId is 1-based, so row 1 fills slot 0.
				int index = tableRow.TemplateId - 1;
				TableTemplateItem tableTemplateItem = ManagerMediator.DataManager.GetTableData<TableTemplateItem>(tableRow.ItemId);

				if (tableTemplateItem == null)
				{
					return;
				}
				// Red-packet items have their name label hidden, though the count text is still
				// written to it.
				if(tableTemplateItem.ItemType == ItemType.RED_PACKET || tableTemplateItem.ItemType == ItemType.BIG_RED_PACKET)
                {
					Names[index].gameObject.SetActive(false);
				}
				RSpriteLoader.SetSprite(Icons[index], tableTemplateItem.BigSpriteId);
				LanguageManager.SetText(Names[index], tableRow.Count.ToString());
            });
		}
	}
}

/*
 * Places the beginner guide marker over a target given in world space. Show converts the point
 * through the UI camera into the parent rect's local space, then positions the guide, activates it
 * and moves it on top of its siblings. For targets that are not answers, the point is shifted
 * right and down by half a word size. The guide body's x is kept within 190 to 530, and the
 * JianTou child is moved by the overflow so it still lines up with the target.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
	public class IdiomBeginnerGuidElementView : UIElementView
	{
		/// <summary>
		/// Horizontal limits for the guide body in parent-local units; Show uses the same values
		/// written as literals.
		/// </summary>
		public const int xMin = 190;

		public const int xMax = 530;

		[AutoUIInject("JianTou")]
		public RectTransform JianTou;

		[AutoUIInject("Hint")]
		public RectTransform Hint;

		public IdiomBeginnerGuidElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
			: base(elementViewTransform, onClickDelegate)
		{
		}

		public void Show(Vector2 position, bool isAnswer)
		{
			Vector3 vector = Singleton<UIModel>.Instance.UI2DCamera.WorldToScreenPoint(position);
			RectTransformUtility.ScreenPointToLocalPointInRectangle(Transform.parent.GetComponent<RectTransform>(), vector, Singleton<UIModel>.Instance.UI2DCamera, out Vector2 localPoint);
			LogManager.LogError("  ", localPoint);
			if (!isAnswer)
			{
				// For example, with WordSize 100 a local point of (150, 40) becomes (200, -10).
				// That lies inside the range, so the body sits at x 200 and JianTou at 0. A
				// shifted x of 100 would instead put the body at 190 and JianTou at -90.
				localPoint += new Vector2(Singleton<IdiomModel>.Instance.WordSize / 2, -Singleton<IdiomModel>.Instance.WordSize / 2);
				RectTransform.anchoredPosition = new Vector2(Mathf.Clamp(localPoint.x, 190f, 530f), localPoint.y);
				if (localPoint.x < 190f)
				{
					JianTou.anchoredPosition = new Vector2(localPoint.x - 190f, JianTou.anchoredPosition.y);
				}
				else if (localPoint.x > 530f)
				{
					JianTou.anchoredPosition = new Vector2(localPoint.x - 530f, JianTou.anchoredPosition.y);
				}
				else
				{
					JianTou.anchoredPosition = new Vector2(0f, JianTou.anchoredPosition.y);
				}
			}
			else
			{
				RectTransform.anchoredPosition = localPoint;
			}
			GameObjectHelper.SetActiveSilent(RectTransform.gameObject, true);
			// Making it the last sibling draws the guide above the other children of its parent.
			RectTransform.transform.SetAsLastSibling();
		}

		public void Hide()
		{
			GameObjectHelper.SetActiveSilent(RectTransform.gameObject, false);
		}
	}
}

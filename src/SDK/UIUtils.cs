/*
 * Static helpers that convert between world, screen and GUI coordinates and adjust how UI elements
 * draw and respond. The screen size is read from the UI camera of the UIModel singleton, so that
 * singleton must exist before it is queried.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using com.bribevex.Context.UI;
using UnityEngine.EventSystems;

namespace com.bribevex.SDK
{
	public static class UIUtils
	{
		/// <summary>
		/// A missing camera gives the origin instead of throwing.
		/// </summary>
		public static Vector2 WorldToGUIPoint(this Camera worldCamera, Vector3 worldPosition)
		{
			if (null == worldCamera)
			{
				return Vector2.zero;
			}

			return RectTransformUtility.WorldToScreenPoint(worldCamera, worldPosition);
		}

		public static Vector2 ScreenToGUIPoint(Vector2 screenPosition)
		{
			// Screen space counts y up from the bottom and GUI space counts down from the top; on
			// a screen 1920 high, y 100 maps to 1820. The flip is its own inverse, which is why
			// GUIToScreenPoint uses the same formula.
			return new Vector2(screenPosition.x, Screen.height - screenPosition.y);
		}

		public static Vector2 GUIToScreenPoint(Vector2 guiPosition)
		{
			return new Vector2(guiPosition.x, Screen.height - guiPosition.y);
		}

		public static Vector2 ScreenResolution
		{
			get
			{
				return GetScreenPixelDimensions();
			}
		}

		private static Vector2 GetScreenPixelDimensions()
		{
			Vector2 result = Vector2.zero;

			// Uses the UI camera's pixel viewport, which matches the screen only when that camera
			// renders full screen.
			result.x = Singleton<UIModel>.Instance.UI2DCamera.pixelWidth;
			result.y = Singleton<UIModel>.Instance.UI2DCamera.pixelHeight;

			return result;
		}
		
		public static void MakeModelTopOfUI(Transform uiModel, int orderInModelDistance)
		{
			if (null == uiModel)
			{
				return;
			}

			// The search starts at the model's parent, so a RectTransform on the model itself is
			// not considered.
			RectTransform parentRectTransform = uiModel.transform.parent.gameObject.GetComponentInParent<RectTransform>();
			if (null == parentRectTransform)
			{
				LogManager.LogError("Parent is not a ui");
				return;
			}
			
			SortingLayerComponent sortingLayerComponent = 
				uiModel.gameObject.TouchComponent<SortingLayerComponent>();
			
			// The model takes its parent UI's sorting layer type with the given order offset;
			// StopMakeModelTopOfUI undoes this by removing the component.
			sortingLayerComponent.SetSortingLayer(
				false,
				parentRectTransform.GetSortingLayerType(),
				1,
				orderInModelDistance,
				false);
		}

		public static void StopMakeModelTopOfUI(Transform uiModel)
		{
			if (null == uiModel)
			{
				return;
			}

			uiModel.gameObject.RemoveComponent<SortingLayerComponent>();
		}
		
		public static void SetEventEnabled(this EventTriggerListener eventTriggerListener, bool isEnabled, Text text = null, string color = "#D1D1D1")
		{
			Image image = eventTriggerListener.GetComponent<Image>();
 			if (image != null)
 			{
	 			// The image is greyed while disabled and restored when enabled; the text colour,
	 			// if a Text is given, is set in both cases.
	 			image.MakeGrey(!isEnabled);
 			}

 			Button button = eventTriggerListener.GetComponent<Button>();
 			if (button != null)
 			{
 				button.enabled = isEnabled;
 			}

			if(text != null)
			{
				Color c;
				ColorUtility.TryParseHtmlString(color, out c);
				text.color = c;
			}

 			// The listener is switched off along with the Button, so neither click path responds
 			// while disabled.
 			eventTriggerListener.enabled = isEnabled;
		}
	}
}

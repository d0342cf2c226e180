/*
 * Adds three debug components to this object and switches them on or off together. They run only
 * while the client config allows debug and the display state is on. The display state starts as
 * the debug-build flag and flips on a touch gesture.
 */
using UnityEngine;

namespace com.bribevex.Common
{
	public class ClientDebug : MonoBehaviour
	{
		bool _debugDisplayState;
		int _clickCount = 0;
		float _startTime = 0f;

		public void SetDebugActive(bool bActive)
		{
			var bOpen = ManagerMediator.ConfigManager.ClientConfig.IsEnableDebug && bActive;
			var debugSetting = gameObject.GetComponent<DebugSetting>();
			var showLog = gameObject.GetComponent<ShowLog>();
			var wfps = gameObject.GetComponent<WFPS>();
			if( debugSetting != null )
			{
				debugSetting.enabled = bOpen;
			}
			if( showLog != null )
			{
				showLog.enabled = bOpen;
			}
			if( wfps != null )
			{
				wfps.enabled = bOpen;
			}
		}

		void Awake()
		{
			_debugDisplayState = Debug.isDebugBuild;

			gameObject.AddComponent<ShowLog>();
			gameObject.AddComponent<DebugSetting>();
			gameObject.AddComponent<WFPS>();
			
			SetDebugActive(_debugDisplayState);
			
		}

		void Update()
		{
			if (ManagerMediator.ConfigManager.ClientConfig.IsEnableDebug)
				ContinueClick();
		}
		void ContinueClick()
		{
			if (2 != Input.touchCount)
			{
				return;
			}

			if (!Input.GetMouseButtonUp(0))
			{
				return;
			}

			if (_clickCount == 0)
			{
				_startTime = Time.realtimeSinceStartup;
			}

			// While two touches are held, each button-0 release counts if it comes within 4 s of
			// the first one. The eleventh release finds the count at 10 and flips the state. A
			// release after the window resets the count, and the next release opens a new window.
			if (_clickCount >= 10)
			{
				_startTime = 0f;
				_clickCount = 0;

				_debugDisplayState = !_debugDisplayState;
				SetDebugActive(_debugDisplayState);
			}

			if (_startTime > 0f && Time.realtimeSinceStartup <= _startTime + 4f)
			{
				++_clickCount;
			}
			else
			{
				_clickCount = 0;
			}
		}
	}
}

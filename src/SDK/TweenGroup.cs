/*
 * Collects the Tween components under this object and drives them as one unit. Init fills the
 * cached array on the first Play or GetUIActorsFromType call. It also sets TimeInSeconds to the
 * longest tween's TotalTime, or to -1 when any tween loops. Play and StopPlay walk the same array,
 * skipping null entries and objects inactive in the hierarchy. The group type is persisted as a
 * string and parsed back on read.
 */
using System;
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
	[Serializable]
	public class TweenGroup : MonoBehaviour
	{
		public UIActorGroupType UiActorGroupType
		{
			get
			{
				// The enum field is not serialized, so after loading it holds its default and the
				// value is recovered from the string; a string that does not parse gives Default.
				if (default(UIActorGroupType) == _uiActorGroupType)
				{
					return StringUtils.ToEnum<UIActorGroupType>(_widgetActorGroupTypeString, UIActorGroupType.Default);
				}

				return _uiActorGroupType;
			}
			private set
			{
				_uiActorGroupType = value;
				// Keeps the serialized string in step so the assigned type survives saving and
				// loading.
				_widgetActorGroupTypeString = _uiActorGroupType.ToString();
			}
		}

		public float TimeInSeconds { get; private set; }

		public string UIDynamicEffectName { get; set; }

		private bool _isLoop { get; set; }

		private void Init()
		{
			// Runs once: any non-empty array, including one restored from serialized data, ends
			// Init here.
			if (null != _tweens && 0 != _tweens.Length)
			{
				return;
			}

			if (null == _tweens || 0 == _tweens.Length)
			{
				// Passing true includes inactive children, so tweens hidden at this point are
				// still cached; Play and StopPlay skip them while they stay inactive.
				_tweens = transform.GetComponentsInChildren<Tween>(true);
			}

			float maxTotalTime = 0;
			foreach (Tween tween in _tweens)
			{
				if (null == tween)
				{
					continue;
				}
				
				// One looping tween makes the whole group endless, so TimeInSeconds becomes -1 and
				// the scan stops. Otherwise the longest tween wins; for example, tweens of 0.3 s
				// and 0.8 s give 0.8.
				if (true == tween.TweenData.IsLoop)
				{
					_isLoop = true;
					TimeInSeconds = -1;
					return;
				}

				maxTotalTime = Math.Max(maxTotalTime, tween.TotalTime);
			}
			
			TimeInSeconds = maxTotalTime;
		}

		public void Play(bool isReverse = false)
		{
			Init();
			
			if (null == _tweens)
			{
				return;
			}
			
			foreach (Tween tween in _tweens)
			{
				if (null == tween)
				{
					continue;
				}
				
				if (!tween.gameObject.activeInHierarchy)
				{
					continue;
				}
				
				if (!isReverse)
				{
					tween.PerformActing();
				}
				else
				{
					tween.PerformReverseActing();
				}
			}
		}

		public void StopPlay()
		{
			if (null == _tweens)
			{
				return;
			}
			
			foreach (Tween tween in _tweens)
			{
				if (null == tween)
				{
					continue;
				}
				
				if (!tween.gameObject.activeInHierarchy)
				{
					continue;
				}

				tween.KillActing();
			}
		}

		public System.Collections.Generic.List<Tween> GetUIActorsFromType(ActingType type)
		{
			Init();
			
			if (null == _tweens || 0 == _tweens.Length)
			{
				return null;
			}

			System.Collections.Generic.List<Tween> findWidgetActors = new System.Collections.Generic.List<Tween>();
			for (int tweenIndex = 0; tweenIndex < _tweens.Length; ++tweenIndex)
			{
				if (null != _tweens[tweenIndex] && type == _tweens[tweenIndex].ActingType)
					findWidgetActors.Add(_tweens[tweenIndex]);
			}

			return findWidgetActors;
		}

		public override string ToString()
		{
			return GameObjectHelper.ToString(this.gameObject);
		}

		
		private UIActorGroupType _uiActorGroupType;
		[SerializeField][HideInInspector]
		private string _widgetActorGroupTypeString = UIActorGroupType.Default.ToString();

		[SerializeField][HideInInspector]
		private Tween[] _tweens;
	}
}

/*
 * Holds level map layout as serializable data: background sprite ids, the background size and, for
 * each stage, screen positions indexed by PointType. Sprite ids are stored as strings and parsed
 * back into SpriteId on every read, falling back to the invalid value. FuBenStageMapToolsData is
 * filled from a laid-out UI hierarchy. SetBackground reads sprite names and size, and each
 * SetFuBenStageToolsDataByGameObject call appends one stage built from local positions and arrow
 * children. Stages therefore keep the order in which their objects are passed in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
	// 关卡地图数据
	[Serializable]
	public class FuBenStageMapData : JsonData
	{
		public enum PointType
		{
			Main = 0,
			Box,
		}

		[SerializeField]
		private string _backgroundSpriteIdString = TypeUtils.GetEnumInvalid<SpriteId>().ToString();
		
		private SpriteId _backgroundSpriteId = TypeUtils.GetEnumInvalid<SpriteId>();

		public SpriteId BackgroundSpriteId
		{
			get
			{
				// Re-parses on every get, so the serialized string always wins over the cached
				// enum.
				_backgroundSpriteId = StringUtils.ToEnum<SpriteId>(_backgroundSpriteIdString, TypeUtils.GetEnumInvalid<SpriteId>());
				return _backgroundSpriteId;
			}
			set
			{
				_backgroundSpriteId = value;
				_backgroundSpriteIdString = value.ToString();
			}
		}

		public Vector2 BackgroundSize;

		public List<FuBenStageData> StageDatas = new List<FuBenStageData>();

		[Serializable]
		public class FuBenStageData
		{
			/// <summary>
			/// One slot per PointType, Main at index 0 and Box at index 1, so the array length
			/// follows the enum's member count.
			/// </summary>
			public Vector2[] ScreenPosition = new Vector2[TypeUtils.GetEnumCount<PointType>()];

			public void Clear()
			{
				for (int index = 0; index < ScreenPosition.Length; index++)
				{
					ScreenPosition[index] = Vector2.zero;
				}
			}

			public Vector2 GetScreenPosition(PointType pointType)
			{
				// Types out of range, or an array shorter than the enum, give Vector2.zero instead
				// of an index exception.
				if (pointType < 0 || (int) pointType >= ScreenPosition.Length)
				{
					return Vector2.zero;
				}

				return ScreenPosition[(int)pointType];
			}
		}

		/// <summary>
		/// Zeroes the positions of every stage but keeps the entries, so the stage count is
		/// unchanged.
		/// </summary>
		public void Clear()
		{
			for (int index = 0; index < StageDatas.Count; index++)
			{
				StageDatas[index].Clear();
			}
		}
	}
	
	
	[Serializable]
	public class FuBenStageMapToolsData : JsonData
	{
		public enum PointType
		{
			Main = 0,
			Box,
		}

		[SerializeField]
		private string _downBackgroundSpriteIdString = TypeUtils.GetEnumInvalid<SpriteId>().ToString();
		[SerializeField]
		private string _upBackgroundSpriteIdString = TypeUtils.GetEnumInvalid<SpriteId>().ToString();
		
		private SpriteId _downBackgroundSpriteId = TypeUtils.GetEnumInvalid<SpriteId>();
		private SpriteId _upBackgroundSpriteId = TypeUtils.GetEnumInvalid<SpriteId>();

		public SpriteId DownBackgroundSpriteId
		{
			get
			{
				_downBackgroundSpriteId = StringUtils.ToEnum<SpriteId>(_downBackgroundSpriteIdString, TypeUtils.GetEnumInvalid<SpriteId>());
				return _downBackgroundSpriteId;
			}
			set
			{
				_downBackgroundSpriteId = value;
				_downBackgroundSpriteIdString = value.ToString();
			}
		}
		
		public SpriteId UpBackgroundSpriteId
		{
			get
			{
				_upBackgroundSpriteId = StringUtils.ToEnum<SpriteId>(_upBackgroundSpriteIdString, TypeUtils.GetEnumInvalid<SpriteId>());
				return _upBackgroundSpriteId;
			}
			set
			{
				_upBackgroundSpriteId = value;
				_upBackgroundSpriteIdString = value.ToString();
			}
		}

		public Vector2 BackgroundSize;

		public List<FuBenStageToolsData> StageDatas = new List<FuBenStageToolsData>();

		[Serializable]
		public class FuBenStageToolsData
		{
			/// <summary>
			/// Replaces the PointType-sized default arrays with ones sized to the arrow count; call
			/// this before filling JianTouPosition by arrow index.
			/// </summary>
			public void Init(int count)
			{
				JianTouPosition = new TransformHelper.TransformData[count];
				_jianTouSpriteIdInt = new int[count];
				JianTouSpriteId = new SpriteId[count];
			}
			public Vector2[] ScreenPosition = new Vector2[TypeUtils.GetEnumCount<PointType>()];
			public TransformHelper.TransformData[] JianTouPosition = new TransformHelper.TransformData[TypeUtils.GetEnumCount<PointType>()];

			public void Clear()
			{
				for (int index = 0; index < ScreenPosition.Length; index++)
				{
					ScreenPosition[index] = Vector2.zero;
				}
			}

			
			[SerializeField]
			private int[] _jianTouSpriteIdInt = new int[TypeUtils.GetEnumCount<PointType>()];

			public SpriteId[] JianTouSpriteIds
			{
				get
				{
					JianTouSpriteId = new SpriteId[_jianTouSpriteIdInt.Length];
					for (int index = 0; index < _jianTouSpriteIdInt.Length; index++)
					{
						JianTouSpriteId[index] = (SpriteId)_jianTouSpriteIdInt[index];
					}
					return JianTouSpriteId;
				}
				set
				{
					JianTouSpriteId = value;
					_jianTouSpriteIdInt = new int[value.Length];
					for (int index = 0; index < value.Length; index++)
					{
						_jianTouSpriteIdInt[index] = (int)value[index];
					}
				}
			}
			private SpriteId[] JianTouSpriteId = new SpriteId[TypeUtils.GetEnumCount<PointType>()];

			public Vector2 GetScreenPosition(PointType pointType)
			{
				if (pointType < 0 || (int) pointType >= ScreenPosition.Length)
				{
					return Vector2.zero;
				}

				return ScreenPosition[(int)pointType];
			}

		}

		public void SetBackground(GameObject gameObject)
		{
			// The sprite name on the first child of each background layer is parsed as a SpriteId,
			// and a name that is not a member gives the invalid id. The Find and GetComponent
			// results are used directly, so these child paths and components must exist.
			DownBackgroundSpriteId = StringUtils.ToEnum<SpriteId>(gameObject.transform.Find("DownBackground/1").GetComponent<Image>().sprite.name, TypeUtils.GetEnumInvalid<SpriteId>());
			UpBackgroundSpriteId = StringUtils.ToEnum<SpriteId>(gameObject.transform.Find("UpBackground/1").GetComponent<Image>().sprite.name, TypeUtils.GetEnumInvalid<SpriteId>());
			// The size is taken from the lower background layer only.
			BackgroundSize = gameObject.transform.Find("DownBackground").GetComponent<RectTransform>().sizeDelta;
		}
		
		public void SetFuBenStageToolsDataByGameObject(GameObject gameObject)
		{
			FuBenStageToolsData stageData = new FuBenStageToolsData();
			stageData.Init(gameObject.transform.Find("JianTou").childCount);
			// Each stored position is the stage object's local position plus its child's local
			// position. For example, a stage at (100, 50) with Background at (10, -5) stores (110,
			// 45) in the Main slot, and Box goes into slot 1 the same way.
			stageData.ScreenPosition[0] = new Vector2(gameObject.transform.localPosition.x + gameObject.transform.Find("Background").localPosition.x,
				gameObject.transform.localPosition.y + gameObject.transform.Find("Background").localPosition.y);
			stageData.ScreenPosition[1] = new Vector2(gameObject.transform.localPosition.x + gameObject.transform.Find("Box").localPosition.x,
				gameObject.transform.localPosition.y + gameObject.transform.Find("Box").localPosition.y);

			// Each arrow child contributes its transform data and a sprite id parsed from its
			// sprite name, in child order.
			SpriteId[] jianTouSpriteIds = new SpriteId[gameObject.transform.Find("JianTou").childCount];
			for (int index = 0; index < gameObject.transform.Find("JianTou").childCount; index++)
			{
				stageData.JianTouPosition[index] = 
					new TransformHelper.TransformData(gameObject.transform.Find("JianTou").GetChild(index));
				jianTouSpriteIds[index] =
					StringUtils.ToEnum<SpriteId>(gameObject.transform.Find("JianTou").GetChild(index).GetComponent<Image>().sprite.name, TypeUtils.GetEnumInvalid<SpriteId>());
			}

			stageData.JianTouSpriteIds = jianTouSpriteIds;
			
			// Appends without checking, so passing the same object twice adds two identical
			// stages.
			StageDatas.Add(stageData);
		}

		public void ClearStageDatas()
		{
			StageDatas.Clear();
		}
	}
}

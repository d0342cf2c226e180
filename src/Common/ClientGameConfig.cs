/*
 * Serialized client tuning for menus and the hall: head-up UI offsets, shadow resource paths, the
 * arena rank animation area, default tank templates, hall camera and tank movement timings, and a
 * few battle-related ids and limits. Only HallCameraAmendFieldOfView computes anything; every
 * other member is plain data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Common
{
    [Serializable]
    public class ClientGameConfig : JsonData
    {
        //界面
        public float StageScrollViewContentExtraWidth;//用于平衡单个关卡按钮上文字的占地

        //模型头顶UI
        public float ModelHeadHeightOffset;//默认为零，在这个基础上抬高或降低Win的位置
        public Vector2 ModelHeadUIIgnorePositionOffset;//忽略角色朝向的最终UI坐标偏移量
        public Vector2 ModelHeadUpCombatUIOffset;//战斗中大部分模型显示的头顶UI相对朝向的位置偏移（以UGUI的Scale反算后的物理参数）

        //模型影子
        public string TankBaseAttackMorningShadowResourcePath;
        /// <summary>
        /// Together with the field above, these twelve paths cover each combination of base or
        /// turret, attack or defend, and morning, noon or dusk.
        /// </summary>
        public string TankTurretAttackMorningShadowResourcePath;
        public string TankBaseAttackNoonShadowResourcePath;
        public string TankTurretAttackNoonShadowResourcePath;
        public string TankBaseAttackDuskShadowResourcePath;
        public string TankTurretAttackDuskShadowResourcePath;
        public string TankBaseDefendMorningShadowResourcePath;
        public string TankTurretDefendMorningShadowResourcePath;
        public string TankBaseDefendNoonShadowResourcePath;
        public string TankTurretDefendNoonShadowResourcePath;
        public string TankBaseDefendDuskShadowResourcePath;
        public string TankTurretDefendDuskShadowResourcePath;

        //重叠位置的模型统一显示效果值
        public float TankSpeedShaderValueRate;


        //竞技场排名发生变化时播放动画的位置
        public Vector2 ArenaRankPosFirst;
        //宽度和高度
        public int ArenaRankPosWidth;
        public int ArenaRankPosHight;

        public float BattleReportMinSendIntervalTime;

        public bool EnableBeginnerGuide;//是否开启新手引导
       
        public string LoginAndHallFlagPath; //登录和主界面资源路径

       
		//游戏系统相关
		public int[] DefaultHallTankTemplateIds;//URP布兰德由M3E3，M4A1组成
        public List<int> DefaultZhuanJingTankTemplateIds;//专精系统预设几个坦克

		public int DefaultTankJinJieLevel;
        public int DefaultShowTuZhuangTemplateId;//主界面和坦克展示界面的初始只有坦克模型没有涂装时指定显示涂装的Id

        //主界面坦克展示相关
        public float HallCameraSwipeSpeedRate;//主界面横向滑动坦克速度倍率
        public float HallCameraSwipeMoveTime;//主界面横向滑动坦克的减速位移时间

        public float HallCameraFieldOfView;//主界面摄像机FieldOfView
		/// <summary>
		/// Unlike BattleConfig.CameraAmendFieldOfView, there is no IsOverScale check, so the ratio
		/// term is always added and recomputed on each read. For example, 30 + 0.2 * 10 = 32.
		/// </summary>
		public float HallCameraAmendFieldOfView
		{
			get
			{
				return HallCameraFieldOfView + ManagerMediator.ScreenDevice.ScreenRatioDiff * 10f;
			}
		}
        public float UITankMoveSpeed;//主界面中横向滑动的移动速度

        public float HallTankAppearTime;//主界面坦克淡入时间
        public float HallTankMoveTime;//主界面坦克移动替换时间
        public float DrawCardTankMoveTime;//抽卡界面坦克移动替换时间
        public float DrawCardTankMoveToStopPointTime;//坦克移出界面时是先移动到停留点，然后加速移出界面
        public float DrawCardTankStayTime;//坦克移出界面时是先移动到停留点，然后等待的时间
        public float StoryOnePlayDelayTime; //主界面剧情延时播放时间
        public float StoryOnePlayTime;
        public float StoryOnePlayStayTime;
		public float JiaoFeiRewardShowTime;

		public float TankArrayTankRotationSpeed;//编队—展示界面坦克旋转速度

        //其他
        public float WorldMapZoomSensitivity;//世界地图的缩放灵敏度

        //战斗相关
		//第一场战斗的播放数据局
		public int FirstBattlePlayRoundId;
		public int MingJiangBoxId;
		public int GlodBoxKeyId;
		public int SkipVipLimit;
		public int ShiLianSkipVipLimit;
		public int RequestTickTime;
    }
}

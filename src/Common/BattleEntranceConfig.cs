/*
 * Plain serialized numbers and resource paths for the battle entrance, in a small and a big
 * variant. The class holds no logic, so units, ranges and which variant applies are decided by the
 * code that reads it.
 */
namespace com.bribevex.Common
{
    public class BattleEntranceConfig : JsonData
    {

        //Small Entrance入场（小于MinBigEntranceRequiredTeXieCount）
		//Small Entrance坦克移动速度
		public float SmallEntranceTankMoveSpeed;
		//Small Entrance坦克入场的移动时间
		public float SmallEntranceTankMoveTime;
		//Small Entrance入场的持续时间
		public float SmallEntranceTime;

		
		//大开场（大于MinBigEntranceRequiredTeXieCount）

        //大开场 的主坦人的站点索引，
        public int BigEntranceMainTankStandIndex;

		//大开场摄像机动画地址（从下往上运动）
		public string BigEntranceAutoCameraResourcePath;
		//大开场坦克移动速度
		public float BigEntranceTankMoveSpeed;
		//大开场坦克入场的移动时间
		public float BigEntranceTankMoveTime;
		//大开场的持续时间
		public float BigEntranceTime;

		public float CameraMoveTimeAfterTankStop;

		public float TankRotateTimeAfterEntrance;
		public float NonTankRotateTimeAfterEntrance;

		public float BigEntranceCameraDistanceOnMainTankForward;
		public float BigEntranceCameraPositionYTime;
		public float BigEntranceCameraEulerAngleYTime;
		public float BigEntranceCameraRadiusTime;
		public float BigEntranceCameraRotationTime;
    }
}

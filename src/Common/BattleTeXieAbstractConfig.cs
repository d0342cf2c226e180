/*
 * Base class for the TeXie attack configs. It holds the end time, the time-scale window, bullet
 * timing, the camera animation on hit, the GoDown and GoUp camera timings and the fire delay.
 */
namespace com.bribevex.Common
{
	/// <summary>
	/// Because the class is abstract, only its subclasses can be instantiated and filled.
	/// </summary>
	public abstract class BattleTeXieAbstractConfig : JsonData
	{
		public float EndTimeAfterFire;


		//时间缩放
		public float TimeScale;
		
		public float TimeScaleAppearTimeAfterFire;
		public float TimeScaleDurationTime;


		//子弹及其传输轨迹
		public float BulletAppearTimeAfterFire;
		public float BulletFlyDurationTime;
		

		public string CameraAnimationOnHitPrefabResourcePath;

		public  float CameraAnimationOnHitTime;
		public  float GoDownCameraPositionYTime;
		public  float GoDownCameraEulerAngleYTime;
		public  float GoDownCameraRadiusTime;
		public  float GoDownCameraRotationTime;
		public float GoUpCameraPositionYTime;
		public float GoUpCameraEulerAngleYTime;
		public float GoUpCameraRadiusTime;
		public float GoUpCameraRotationTime;
		public  float CameraFieldOfViewChangeTime;

		//开火延时
		public float FireWaitTime;

		public float LastShotEffectTimeAfterSwitch;
	}
}

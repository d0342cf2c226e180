/*
 * Adds to the shared TeXie timings a camera switch at a configured PointData after firing. It also
 * holds the camera move and field of view after that switch, the camera reset timing after a hit,
 * and mesh hide and show delays.
 */
using com.bribevex.SDK;
namespace com.bribevex.Common
{
	public class BattleTeXieRocketGunConfig : BattleTeXieAbstractConfig
	{
		public float SwitchCameraTimeAfterFire;
		
		public PointData CameraSwitchPoint;
		
		public float CameraMoveTimeAfterSwitch;
		public float CameraMoveDistanceAfterSwitch;
		
		public float CameraFieldOfViewAfterSwitch;
		
		public float OnHitCameraDistanceOnTankForward;
		
		public float ResetCameraTimeAfterHit;
		public float CameraKeepDurationTimeAfterOnHit;

		public float MeshDelayHideTime;//模型延时隐藏，不为0则该模型为陆战模型
		public float MeshDelayShowTime;//模型延时出现，不为的则该模型为海战模型
	}
}

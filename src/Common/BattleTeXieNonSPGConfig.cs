/*
 * Adds to the shared TeXie timings the auto-camera path and its times, the hit distance
 * percentage, the leftward camera movement and the bullet curve bias.
 */
namespace com.bribevex.Common
{
	public class BattleTeXieNonSPGConfig : BattleTeXieAbstractConfig
	{
		
		public string BulletAutoCameraResourcePath;
		public float BulletAutoCameraMoveTime;
		public float BulletAutoCameraFollowTime;
		public float OnHitCameraDistancePercentOnTankForward;

		public float CameraMoveLeftSpeed;
		public float CameraStartLeftMoveDistance;

		//特斜攻击子弹及其传输轨迹
		public float StartAutoCameraDistancePercent;

        public float BulletFlyCurvyBias;
	}
}

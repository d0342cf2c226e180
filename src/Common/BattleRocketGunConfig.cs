/*
 * Timing and distance values for the rocket gun bullet's rise and fall and for how long it stays
 * after a hit; the class holds no logic.
 */
namespace com.bribevex.Common
{
    public class BattleRocketGunConfig : JsonData
    {
        public float BulletAppearTimeAfterFire;
        public float BigEntranceCameraRotationTime;
        public float BulletUpFlyTime;
        public float BulletUpFlyDistance;
        public float BulletDownFlyTime;
        public float BulletDownFlyDistance;
        public float BulletDownFlyAngleCosValue;
        public float BulletKeepTimeAfterHit;
        public float SPGBulletKeepTimeAfterHit;
        public float RocketEndTime;
    }
}

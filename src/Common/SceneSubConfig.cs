namespace com.bribevex.Common
{
    /// <summary>
    /// 场景子配置
    /// </summary>
    public class SceneSubConfig
    {
        /// <summary>
        /// 战斗站位点类型
        /// </summary>
        public enum CombatPointType
        {
        }
    }
}

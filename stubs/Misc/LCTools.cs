// Stand-in for the LC.Tools effect report: one line per effect (prefab and particle counts) for the in-game performance check.
namespace LC.Tools
{
    public class EffectPerformanceReport
    {
        public string Name { get; set; }
        public int PrefabCount { get; set; }
        public int TotalParticleCount { get; set; }

        public static string GetFileHead()
        {
            return "特效名字\t预设体个数\t粒子数\t";
        }

        public string GetLog()
        {
            return "特效名字[ " + Name + " ]，预设体个数[ " + PrefabCount + " ]，粒子数[ " + TotalParticleCount + " ]";
        }

        public string GetFileContent()
        {
            return Name + "\t" + PrefabCount + "\t" + TotalParticleCount;
        }
    }
}

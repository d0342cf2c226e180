/*
 * Takes a snapshot of particle load. AnalyzeAllEffectsInGame sets Time.timeScale to zero and scans
 * two roots for transforms whose names match effect prefixes. It groups them by exact name into
 * EffectPerformanceReport entries that count instances and live particles, then sorts the entries
 * by ascending particle total. The results can be logged, written to a timestamped csv, or
 * appended as a tab-separated row holding FPS, seconds since Restart and the overall particle
 * total. Reports and totals keep accumulating across repeated analyze calls on the same instance.
 */
namespace com.bribevex.Common
{
    using LC.Tools;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using UnityEngine;
    using com.bribevex.SDK;

    public class PrefabPerformanceCheckerInGame
    {
        /// <summary>
        /// Holds one entry per distinct effect name.
        /// </summary>
        private readonly List<EffectPerformanceReport> _reports;
        private int _totalParticleCount;
        /// <summary>
        /// Static, so every instance shares it; it is set only by Restart.
        /// </summary>
        private static float _oldTime;

        public PrefabPerformanceCheckerInGame()
        {
            _reports = new List<EffectPerformanceReport>();
        }

        public void AnalyzeAllEffectsInGame()
        {
            // Time is frozen before counting, and nothing here sets the time scale back.
            Time.timeScale = 0f;
            AnalyzeEffectsUnder(ContextEntranceUtils.EntranceRoot.transform);
            AnalyzeEffectsUnder(UnitySingletonPersistent<UnitySDKManager>.Instance.transform);
            // Sorts ascending by subtraction; for example, 30 against 120 gives -90, so the entry
            // with 30 comes first.
            _reports.Sort((report1, report2) => report1.TotalParticleCount - report2.TotalParticleCount);
        }

        private void AnalyzeEffectsUnder(Transform root)
        {
            var effects = TransformHelper.GetComponentsByNames<Transform>(root, new[] { "BFX_", "UIFX_", "SceneFX_", "ScenesFX_" }, false, true, true);
            foreach (var effect in effects)
            {
                var parentName = effect.parent.name;
                // Children of a SceneFX_ or ScenesFX_ object are skipped. The parent's
                // GetComponentsInChildren already includes their particle systems, so this avoids
                // counting them twice.
                if (parentName.StartsWith("SceneFX_") || parentName.StartsWith("ScenesFX_"))
                {
                    continue;
                }

                // A linear, ordinal, case-sensitive name lookup; a repeated name adds to the
                // existing entry.
                var report = _reports.Find(item => string.Compare(item.Name, effect.name, StringComparison.Ordinal) == 0);
                if (report == null)
                {
                    report = new EffectPerformanceReport { Name = effect.name };
                    _reports.Add(report);
                }

                report.PrefabCount++;
                foreach (var particleSystem in effect.GetComponentsInChildren<ParticleSystem>())
                {
                    // particleCount is the number of live particles at this moment, not a maximum.
                    report.TotalParticleCount += particleSystem.particleCount;
                    _totalParticleCount += particleSystem.particleCount;
                }
            }
        }

        public void PrintToLog()
        {
            var total = 0;
            foreach (var report in _reports)
            {
                LogManager.LogWarning(report.GetLog());
                total += report.TotalParticleCount;
            }

            // This sum is rebuilt from the reports rather than read from _totalParticleCount.
            LogManager.LogWarning("当前帧粒子数：", total);
        }

        public void PrintToCsv()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(EffectPerformanceReport.GetFileHead());
            foreach (var report in _reports)
            {
                stringBuilder.AppendLine(report.GetFileContent());
            }

            // The name carries only day, hour, minute and second, e.g.
            // EffectPerformance05143012.csv, so writes in the same second, or a month apart,
            // produce the same file name.
            FileUtils.WriteAllText(PathUtils.AssetsPath + "EffectPerformance" + DateTime.Now.ToString("ddHHmmss", CultureInfo.InvariantCulture) + ".csv", stringBuilder.ToString());
        }

        public static void Restart()
        {
            // Also copied into LogManager._oldTime, so log timing and csv rows measure from the
            // same start.
            _oldTime = Time.time;
            LogManager._oldTime = _oldTime;
        }

        public void AppendCsvContent(StringBuilder builder)
        {
            // Each row starts with a newline: FPS, seconds since Restart rounded to three places,
            // then the cumulative particle total.
            builder.AppendFormat("\n{0}\t{1}\t{2}", WFPS.instance.FPS, Math.Round((double)(Time.time - _oldTime), 3).ToString(), _totalParticleCount);
            // Walks the list in reverse, so after the ascending sort the effect with the most
            // particles comes first.
            for (var i = _reports.Count - 1; i >= 0; i--)
            {
                builder.AppendFormat("\t{0}", _reports[i].GetFileContent());
            }
        }
    }
}

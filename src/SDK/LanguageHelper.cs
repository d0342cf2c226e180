/*
 * Fills UI Text labels with localized text whenever the object is enabled, skipping the work if
 * the language has not changed since the last fill.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    public class LanguageHelper : MonoBehaviour
    {
        public List<Text> Labels = new List<Text>();

        public List<int> Ids = new List<int>();

        /// <summary>
        /// Starts at the invalid enum value so the first OnEnable always applies the texts.
        /// </summary>
        private LanguageType _languageType = TypeUtils.GetEnumInvalid<LanguageType>();

        private void OnEnable()
        {
            Init();
        }

        private void Init()
        {
            if (_languageType == LanguageManager.LanguageType)
                return;
            _languageType = LanguageManager.LanguageType;

            for (int i = 0; i < Labels.Count; i++)
            {
                // Ids is read by the same index as Labels, so it needs at least as many entries;
                // ids without content leave their label untouched.
                int id = Ids[i];
                if (LanguageManager.IsContainsContent(id))
                {
                    if (null == Labels[i])
                    {
                        LogManager.LogError(transform.name, "  LanguageHelper exist null object please 手动 重置");
                        continue;
                    }
                    LanguageManager.SetText(Labels[i], id);
                }
            }
        }
    }
}

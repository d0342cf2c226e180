/*
 * Holds every loaded data table, keyed by row type and then by Id, plus the config manager and
 * text dictionary built on it. RegisterAsync is a coroutine that loads configs, merges table packs
 * from Resources into the shared map, then optionally post-imports each newly seen table once.
 * Queries look rows up by Id directly, or by line through a per-type list sorted by Id. That list
 * is built lazily and dropped whenever packs are loaded again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataPacker;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 数据管理器：加载配置与表格包，提供按Id、按行（Id升序）的表格查询。
    /// Shell与CommonManager共用同一个实例（Singleton&lt;DataManager&gt;）
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Outer key is the row type; inner maps row Id to row.
        /// </summary>
        private readonly Dictionary<Type, IDictionary<int, IData>> _tables = new Dictionary<Type, IDictionary<int, IData>>();

        /// <summary>
        /// 每张表按Id升序排列的行，首次按行访问时建立
        /// </summary>
        private readonly Dictionary<Type, List<IData>> _lines = new Dictionary<Type, List<IData>>();

        /// <summary>
        /// 已经做过后期处理的表，避免重复注册时再次累加
        /// </summary>
        private readonly HashSet<Type> _postImportedTables = new HashSet<Type>();

        public bool IsRegisterComplete { get; set; }

        public ConfigManager ConfigManager { get; private set; }

        public TextDict TextDict { get; private set; }

        public DataManager()
        {
            ConfigManager = new ConfigManager();
            TextDict = new TextDict(this);
        }

        #region 注册

        /// <summary>
        /// 加载配置与表格。Shell阶段传(false, false)：只加载Shell表格包，不做后期处理；
        /// 游戏阶段加载其余表格包并对尚未处理过的表做后期处理。已加载的表不会被后加载的同名表覆盖
        /// </summary>
        public IEnumerator RegisterAsync(bool isLoadGameTables = true, bool isPostImportData = true)
        {
            // The flag turns true once the packs are loaded, before post-import runs.
            IsRegisterComplete = false;
            ConfigManager.Load();
            // Each yield null lets a frame pass between the steps.
            yield return null;

            LoadTablePack(PathUtils.ShellAllTableFileResourcePath);
            if (isLoadGameTables)
            {
                LoadTablePack(PathUtils.PublicTableFileResourcePath);
                LoadTablePack(PathUtils.ClientTableFileResourcePath);
                LoadTablePack(PathUtils.LanguageTableFileResourcePath);
            }
            // Dropping cached line lists makes them rebuild with rows from the packs just loaded.
            _lines.Clear();
            IsRegisterComplete = true;
            yield return null;

            if (!isPostImportData)
            {
                yield break;
            }
            var newTables = new Dictionary<Type, IDictionary<int, IData>>();
            foreach (var pair in _tables)
            {
                // HashSet.Add is false for types already processed. The Shell call (false, false)
                // breaks out before marking anything, so the Shell tables are post-imported on the
                // later game call along with the rest.
                if (_postImportedTables.Add(pair.Key))
                {
                    newTables.Add(pair.Key, pair.Value);
                }
            }
            // Yielding the post-import enumerator makes this coroutine wait for it to finish.
            yield return TableLoader.AllTablePostImportData(newTables);
        }

        private void LoadTablePack(string resourcePath)
        {
            // A missing pack only logs a warning; registration carries on with the others.
            var textAsset = Resources.Load<TextAsset>(PathUtils.GetPathWithoutExtension(resourcePath));
            if (null == textAsset)
            {
                LogManager.LogWarning("table pack not found: ", resourcePath);
                return;
            }
            TableLoader.LoadTables(new TableUnPacker(textAsset.text), _tables);
        }

        #endregion

        #region 查询

        /// <summary>
        /// 按Id取表格行，不存在返回null
        /// </summary>
        public T GetTableData<T>(int id) where T : class
        {
            IDictionary<int, IData> table;
            IData data;
            if (_tables.TryGetValue(typeof(T), out table) && table.TryGetValue(id, out data))
            {
                // A row stored under T's type that isn't a T comes back as null.
                return data as T;
            }
            return null;
        }

        /// <summary>
        /// 按行号（Id升序）取表格行，越界返回null
        /// </summary>
        public T GetTableDataByLine<T>(int line) where T : class
        {
            var lines = GetLines(typeof(T));
            return line >= 0 && line < lines.Count ? lines[line] as T : null;
        }

        public int GetTableRowCount<T>() where T : class
        {
            return GetLines(typeof(T)).Count;
        }

        public bool IsTableContainsRow<T>(int id) where T : class
        {
            return null != GetTableData<T>(id);
        }

        /// <summary>
        /// 按Id升序遍历表格，每行执行action后若isBreak返回true则停止
        /// </summary>
        public void TableTemplatesForeach<T>(Action<T> action, Func<T, bool> isBreak = null) where T : class
        {
            foreach (var data in GetLines(typeof(T)))
            {
                var row = data as T;
                action(row);
                // isBreak is checked after action, so the row that stops the loop has already been
                // handled.
                if (null != isBreak && isBreak(row))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Shell阶段的文本，按枚举名查text_dict表
        /// </summary>
        public string GetShellTextString(ShellTextDictType type)
        {
            // The enum member's name is the lookup key.
            return TextDict.GetString(type.ToString());
        }

        private List<IData> GetLines(Type type)
        {
            List<IData> lines;
            if (_lines.TryGetValue(type, out lines))
            {
                return lines;
            }
            // An unknown type gets an empty list, which is cached too. Counts for it stay 0 until
            // the next RegisterAsync clears the cache.
            lines = new List<IData>();
            IDictionary<int, IData> table;
            if (_tables.TryGetValue(type, out table))
            {
                // The keys are copied and sorted, so line order is ascending Id whatever order the
                // dictionary keeps.
                var ids = new List<int>(table.Keys);
                ids.Sort();
                foreach (var id in ids)
                {
                    lines.Add(table[id]);
                }
            }
            _lines.Add(type, lines);
            return lines;
        }

        #endregion
    }
}

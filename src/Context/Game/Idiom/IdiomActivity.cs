/*
 * Keeps the player's progress for the TiaoZhan and XiuLian idiom puzzle modes and the DianGu
 * collection, mirroring it to and from GameRecord.Role. LoadData copies the saved fields, applies
 * advance and reset rules based on SystemTimeManager.IsMaxSencondTime, saves the result, and then
 * preloads the current level of each mode. Level data comes from CDN JSON files, is cached in
 * TiaoZhanIdiomDatas and XiuLianIdiomDatas, and is made current by the SetIdiomDataBy... methods
 * before their callback runs. The grid helpers work on CurrentIdiomData by X/Y coordinate and
 * treat a run of occupied cells as one idiom, so they need that data set first. Three weighted
 * random pickers choose reward template ids from their tables.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using Random = UnityEngine.Random;
using Math = System.Math;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomActivity
    {
        /// <summary>
        /// Raw TiaoZhan progress counter. It is not clamped on load; DataLevel maps it onto a
        /// 1-based level.
        /// </summary>
        public int TiaoZhanLevel;
        public long PreTiaoZhanTime;
        /// <summary>
        /// When nonzero at load time and IsMaxSencondTime holds for PreTiaoZhanTime, LoadData
        /// clears it and advances TiaoZhanLevel.
        /// </summary>
        public long TiaoZhanUseTime;
        public int TiaoZhanTimes;
        public int TiaoZhanTiShiTimes;

        public int XiuLianLevel;
        public long PreXiuLianTime;
        public int XiuLianTimes;
        public int XiuLianUseTime;

        public IdiomDianGuCollectionSerializableDictionary IdiomDianGuDictionary;

        public IdiomData CurrentIdiomData;
        public IdiomXiuLianLevelData CurrentIdiomXiuLianData;

        public Dictionary<int, IdiomData> TiaoZhanIdiomDatas = new Dictionary<int, IdiomData>();
        public Dictionary<int, IdiomXiuLianLevelData> XiuLianIdiomDatas = new Dictionary<int, IdiomXiuLianLevelData>();

        /// <summary>
        /// Board side length, copied from IdiomModel in LoadData. Valid coordinates are 0 to
        /// WordMaxLengthOfSide - 1 on both axes.
        /// </summary>
        public int WordMaxLengthOfSide;
        /// <summary>
        /// Characters per idiom. GetIdiomIndexs only returns a run of exactly this length, and the
        /// neighbour scans are bounded by it.
        /// </summary>
        public int IdiomWordCount;

        public long TiaoZhanUseTimeXianShi;

        public const int IdiomDianGuWordItemId = 7;

        /// <summary>
        /// Level played once XiuLian is past its maximum. It is persisted as XiuLianRandomLevel and
        /// is raised to at least 1 on load.
        /// </summary>
        public int RandomLevel;

        /// <summary>
        /// Wraps the raw counter into 1..MaxTiaoZhanLevelCount. With a count of 100, TiaoZhanLevel
        /// 0 gives 1, 99 gives 100, and 100 wraps back to 1.
        /// </summary>
        public int DataLevel => TiaoZhanLevel % ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxTiaoZhanLevelCount + 1;

        /// <summary>
        /// Below the cap the XiuLian data level is XiuLianLevel itself; past it, RandomLevel is
        /// used instead.
        /// </summary>
        public int XiuLianDataLevel => IsMaxXiuLianLevel ? RandomLevel : XiuLianLevel;

        /// <summary>
        /// Strictly greater than the max: with a max of 150, level 150 is still normal and 151
        /// switches to random levels.
        /// </summary>
        public bool IsMaxXiuLianLevel => XiuLianLevel > ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxXiuLianLevelCount;

        public bool IsActivityBackOpen = true;
        public int XiuLianTotal = 150;

        /// <summary>
        /// Must run before any grid query, because WordMaxLengthOfSide and IdiomWordCount are only
        /// filled here.
        /// </summary>
        public void LoadData()
        {
            WordMaxLengthOfSide = Singleton<IdiomModel>.Instance.WordMaxLengthOfSide;
            IdiomWordCount = Singleton<IdiomModel>.Instance.IdiomWordCount;
            var savedData = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role;
            TiaoZhanLevel = savedData.TiaoZhanLevel;
            PreTiaoZhanTime = savedData.PreTiaoZhanTime;
            TiaoZhanUseTime = savedData.TiaoZhanUseTime;
            TiaoZhanTimes = savedData.TiaoZhanTimes;
            TiaoZhanTiShiTimes = savedData.TiaoZhanTiShiTimes;

            // A fresh record holds 0, so XiuLian starts at level 1. TiaoZhanLevel needs no clamp
            // because DataLevel adds 1.
            XiuLianLevel = Mathf.Max(1, savedData.XiuLianLevel);
            PreXiuLianTime = savedData.PreXiuLianTime;
            XiuLianTimes = savedData.XiuLianTimes;
            XiuLianUseTime = savedData.XiuLianUseTime;

            IdiomDianGuDictionary = savedData.IdiomDianGuDictionary;

            RandomLevel = Math.Max(1, savedData.XiuLianRandomLevel);

            // Advances the level only if a run was in progress (use time nonzero) and a previous
            // timestamp exists. This must come before the next block, which overwrites
            // PreTiaoZhanTime with the current server time.
            if (TiaoZhanUseTime != 0 && PreTiaoZhanTime != 0 &&
                ManagerMediator.SystemTimeManager.IsMaxSencondTime(PreTiaoZhanTime))
            {
                TiaoZhanUseTime = 0;

                ++TiaoZhanLevel;
            }

            // Clears the daily TiaoZhan counters and restamps the time; the level is not touched
            // here.
            if (ManagerMediator.SystemTimeManager.IsMaxSencondTime(PreTiaoZhanTime))
            {
                TiaoZhanTiShiTimes = 0;
                TiaoZhanTimes = 0;
                PreTiaoZhanTime = ManagerMediator.SystemTimeManager.ServerTime;
            }

            // Same advance-then-reset pattern as TiaoZhan, in the same order for the same reason.
            if (XiuLianUseTime != 0 && PreXiuLianTime != 0 && ManagerMediator.SystemTimeManager.IsMaxSencondTime(PreXiuLianTime))
            {
                XiuLianUseTime = 0;
                
                ++XiuLianLevel;
            }

            if (ManagerMediator.SystemTimeManager.IsMaxSencondTime(PreXiuLianTime))
            {
                XiuLianTimes = 0;
                PreXiuLianTime = ManagerMediator.SystemTimeManager.ServerTime;
            }

            // Saving before the preloads persists the adjusted counters even if a download never
            // completes.
            SaveData();

            // A null action only fetches and caches the data; CurrentIdiomData is left unchanged.
            PreloadIdiomData(DataLevel);
            PreloadIdiomXiuLianData(XiuLianDataLevel);
        }

        /// <summary>
        /// Writes every progress field back, with RandomLevel stored as XiuLianRandomLevel, then
        /// saves. The DianGu dictionary is not written here; the collection methods edit and save
        /// the record's dictionary themselves.
        /// </summary>
        public void SaveData()
        {
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.TiaoZhanLevel = TiaoZhanLevel;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.PreTiaoZhanTime = PreTiaoZhanTime;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.TiaoZhanUseTime = TiaoZhanUseTime;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.TiaoZhanTiShiTimes = TiaoZhanTiShiTimes;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.TiaoZhanTimes = TiaoZhanTimes;

            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.XiuLianLevel = XiuLianLevel;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.PreXiuLianTime = PreXiuLianTime;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.XiuLianTimes = XiuLianTimes;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.XiuLianUseTime = XiuLianUseTime;

            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.XiuLianRandomLevel = RandomLevel;

            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        #region TiaozhanFunction

        /// <summary>
        /// Cache-only load: SetIdiomDataByTiaoZhanLevel with no action caches the level and
        /// requests its explanation without touching CurrentIdiomData.
        /// </summary>
        public void PreloadIdiomData(int level)
        {
            SetIdiomDataByTiaoZhanLevel(level, null);
        }

        /// <summary>
        /// Checks the cache under key TiaoZhanLevel + 1 and preloads it if missing, then makes
        /// DataLevel current and runs action. Below the wrap point that key equals DataLevel, e.g.
        /// TiaoZhanLevel 4 gives 5 for both.
        /// </summary>
        public void CurrentLevel(Action action)
        {
            if (!TiaoZhanIdiomDatas.ContainsKey(TiaoZhanLevel + 1))
            {
                PreloadIdiomData(TiaoZhanLevel + 1);
            }
            
            SetIdiomDataByTiaoZhanLevel(DataLevel, action); 
        }

        /// <summary>
        /// On a cache hit, CurrentIdiomData is set and action runs at once, but only when action is
        /// non-null. On a miss, the whole file holding the level is downloaded and every level in
        /// it is cached, so later nearby levels hit the cache.
        /// </summary>
        public void SetIdiomDataByTiaoZhanLevel(int level, Action action)
        {
            if (TiaoZhanIdiomDatas.ContainsKey(level))
            {
                if (action != null)
                {
                    CurrentIdiomData = TiaoZhanIdiomDatas[level];
                    action.Invoke();
                }

                SetIdiomExplain(level);

                return;
            }

            // Levels are packed EachFileLevelCount per file. With 50 per file, levels 1 to 50 map
            // to file 1 and level 51 maps to file 2.
            var fileIndex = ((level - 1) / ManagerMediator.ConfigManager.IdiomConstantsConfig.EachFileLevelCount) + 1;
            var cdnIndex = string.Format(PathUtils.IdiomTiaoZhanCDNFilePath, fileIndex);
            ManagerMediator.HttpManager.DownloadFile(cdnIndex, str =>
            {
                var levelData = JsonUtility.FromJson<IdiomLevelData>(str);

                for (int i = 0; i < levelData.IdiomDatas.Count; i++)
                {
                    // Levels already cached are logged and kept as they are; only new entries are
                    // Init'ed and added.
                    if (TiaoZhanIdiomDatas.ContainsKey(levelData.IdiomDatas[i].Level))
                    {
                        LogManager.LogError("IdiomDatas already exist key: ", levelData.IdiomDatas[i].Level);
                    }
                    else
                    {
                        levelData.IdiomDatas[i].Init();
                        TiaoZhanIdiomDatas.Add(levelData.IdiomDatas[i].Level, levelData.IdiomDatas[i]);
                    }
                }

                // If the file lacks the requested level, action is never invoked, so a caller
                // waiting on it gets no callback.
                if (!TiaoZhanIdiomDatas.ContainsKey(level))
                {
                    LogManager.LogError("IdiomDatas don`t Level : ", level);
                    return;
                }

                if (action != null)
                {
                    CurrentIdiomData = TiaoZhanIdiomDatas[level];
                    action.Invoke();
                }

                // The explanation is requested only after the level entry exists, because
                // SetIdiomExplain returns early for unknown levels.
                SetIdiomExplain(level);
            });
        }

        /// <summary>
        /// Downloads the explanation for one level lazily and at most once per entry. Unknown
        /// levels and entries whose IdiomExplainLevelData is already set are skipped.
        /// </summary>
        public void SetIdiomExplain(int level)
        {
            if (!TiaoZhanIdiomDatas.ContainsKey(level))
            {
                return;
            }

            if (TiaoZhanIdiomDatas[level].IdiomExplainLevelData != null)
            {
                return;
            }

            var cdnIndex = string.Format(PathUtils.IdiomTiaoZhanExplainCDNFilePath, level);
            ManagerMediator.HttpManager.DownloadFile(cdnIndex, str =>
            {
                TiaoZhanIdiomDatas[level].IdiomExplainLevelData = JsonUtility.FromJson<IdiomExplainLevelData>(str);
            });
        }

        /// <summary>
        /// Picks the answer cell to point at next and returns -1 if none is found. It first tries
        /// GetFirstAnswerIndex around each given cell in order, and the first hit wins. Otherwise,
        /// or when indexs is null, it scans all answers.
        /// </summary>
        public int GetNextAnswerIndex(List<int> indexs)
        {
            var index = -1;

            if (indexs != null)
            {
                var x = 0;
                var y = 0;
                for (int i = 0; i < indexs.Count; i++)
                {
                    var iw = CurrentIdiomData.IdiomWords[indexs[i]];
                    x = iw.X;
                    y = iw.Y;

                    index = GetFirstAnswerIndex(x, y);
                    if (index != -1)
                    {
                        break;
                    }
                }
            }

            if (indexs == null || index == -1)
            {
                // Using WordMaxLengthOfSide as the starting value marks that nothing has been
                // picked yet, so the first unfinished answer is always taken. After that, a
                // non-sign cell replaces the pick if its X+Y is smaller, or if the current pick is
                // a sign word. Example: unfinished non-sign answers at (2,3) then (1,1) give (2,3)
                // first, then (1,1) because 2 < 5.
                var min = WordMaxLengthOfSide;
                var min1 = WordMaxLengthOfSide;
                for (int i = 0; i < CurrentIdiomData.Answers.Count; i++)
                {
                    var ianswer = CurrentIdiomData.Answers[i];
                    var iw = CurrentIdiomData.GetIdiomWord(ianswer);
                    if (iw != null && !iw.IsDone)
                    {
                        if (min == WordMaxLengthOfSide || (iw.X + iw.Y < min + min1 && !iw.IsSignWord) || (CurrentIdiomData.IdiomWords[index].IsSignWord && !iw.IsSignWord))
                        {
                            min = iw.X;
                            min1 = iw.Y;

                            index = ianswer;
                        }
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Set only by IsAllFull.
        /// </summary>
        public bool IsAllSign;
        public bool IsHaveBox;
        public bool IsGetWord;

        /// <summary>
        /// Returns true when every answer cell that GetIdiomWord resolves is IsUsed; unresolved
        /// answers are skipped and an empty answer list gives true. IsAllSign is cleared first, so
        /// a false result always leaves it false.
        /// </summary>
        public bool IsAllFull()
        {
            IsAllSign = false;

            for (int i = 0; i < CurrentIdiomData.Answers.Count; i++)
            {
                var ianswer = CurrentIdiomData.Answers[i];
                var iw = CurrentIdiomData.GetIdiomWord(ianswer);
                if (iw != null && !iw.IsUsed)
                {
                    return false;
                }
            }

            IsAllSign = true;

            return true;
        }

        /// <summary>
        /// Checks every word on the board, not just the answers. Each one must be either IsDone or
        /// IsRight.
        /// </summary>
        public bool IsAllRight()
        {
            for (int i = 0; i < CurrentIdiomData.IdiomWords.Count; i++)
            {
                var iw = CurrentIdiomData.IdiomWords[i];
                if (!iw.IsDone && !iw.IsRight)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds an answer cell in the same row or column as (x, y), scanning outward only through
        /// contiguous occupied cells. The leftward and upward scans overwrite their result on each
        /// match, so they keep the farthest qualifying cell. The rightward and downward scans only
        /// run if the opposite side found nothing, and they keep the nearest cell that is also not
        /// IsDone.
        /// </summary>
        public int GetFirstAnswerIndex(int x, int y)
        {
            var xindex = -1;

            if (x > 0)
            {
                var startX = Math.Max(0, x - IdiomWordCount - 1);
                for (int i = x - 1; i >= startX; i--)
                {
                    var index = GetIdiomWordIndexByCoordinate(i, y);
                    if (index == -1)
                    {
                        break;
                    }

                    var iw = CurrentIdiomData.IdiomWords[index];
                    if (CurrentIdiomData.IsAnswer(index) && !iw.IsSignWord)
                    {
                        xindex = index;
                    }
                }
            }

            if (xindex == -1)
            {
                var endX = Math.Min(WordMaxLengthOfSide - 1, x + IdiomWordCount - 1);
                for (int i = x + 1; i <= endX; i++)
                {
                    var index = GetIdiomWordIndexByCoordinate(i, y);
                    if (index == -1)
                    {
                        break;
                    }

                    var iw = CurrentIdiomData.IdiomWords[index];
                    if (!iw.IsSignWord && CurrentIdiomData.IsAnswer(index) && !iw.IsDone && xindex == -1)
                    {
                        xindex = index;
                    }
                }
            }

            var yindex = -1;
            if (y > 0 && yindex == -1)
            {
                var startY = Math.Max(0, y - IdiomWordCount - 1);
                for (int i = y - 1; i >= startY; i--)
                {
                    var index = GetIdiomWordIndexByCoordinate(x, i);
                    if (index == -1)
                    {
                        break;
                    }

                    var iw = CurrentIdiomData.IdiomWords[index];
                    if (CurrentIdiomData.IsAnswer(index) && !iw.IsSignWord)
                    {
                        yindex = index;
                    }
                }
            }

            if (yindex == -1)
            {
                var endY = Math.Min(WordMaxLengthOfSide - 1, y + IdiomWordCount - 1);
                for (int i = y + 1; i <= endY; i++)
                {
                    var index = GetIdiomWordIndexByCoordinate(x, i);
                    if (index == -1)
                    {
                        break;
                    }

                    var iw = CurrentIdiomData.IdiomWords[index];
                    if (!iw.IsSignWord && CurrentIdiomData.IsAnswer(index) && !iw.IsDone && yindex == -1)
                    {
                        yindex = index;
                    }
                }
            }

            // When both axes found a cell, the vertical one wins only if the horizontal hit came
            // from the left (X <= x) and the vertical hit from below (Y >= y). Example at (3,2):
            // xindex at X 1 and yindex at Y 4 returns yindex. Otherwise xindex is returned, and if
            // only one axis found a cell, that one is returned.
            if (yindex != -1 && xindex != -1)
            {
                if (CurrentIdiomData.IdiomWords[xindex].X <= x && CurrentIdiomData.IdiomWords[yindex].Y >= y)
                {
                    return yindex;
                }

                return xindex;
            }

            if (xindex == -1)
            {
                return yindex;
            }

            return xindex;
        }

        /// <summary>
        /// Collects the run through the given cell along one axis. The list order is the cell
        /// itself, then the earlier neighbours nearest first, then the later ones, not board order.
        /// Example with IdiomWordCount 4, the cell at x 2, and cells 0 to 3 occupied: [2,1,0,3] by
        /// position. It returns null when the cell is missing or the run length differs from
        /// IdiomWordCount.
        /// </summary>
        public List<int> GetIdiomIndexs(int index, bool isHorizontal)
        {
            var iw = CurrentIdiomData.GetIdiomWord(index);
            if (iw == null)
            {
                return null;
            }

            var list = new List<int>();
            list.Add(index);

            var x = iw.X;
            var y = iw.Y;

            if (isHorizontal)
            {
                if (x > 0)
                {
                    var startX = Math.Max(0, x - IdiomWordCount - 1);
                    for (int i = x - 1; i >= startX; i--)
                    {
                        var beForIndex = GetIdiomWordIndexByCoordinate(i, y);
                        if (beForIndex == -1)
                        {
                            break;
                        }

                        list.Add(beForIndex);
                    }
                }

                // The forward scan is skipped once the backward scan has already reached the idiom
                // length. It does not stop at the length, so a longer run yields null below.
                if (list.Count < IdiomWordCount)
                {
                    var endX = Math.Min(WordMaxLengthOfSide - 1, x + IdiomWordCount - 1);
                    for (int i = x + 1; i <= endX; i++)
                    {
                        var afterIndex = GetIdiomWordIndexByCoordinate(i, y);
                        if (afterIndex == -1)
                        {
                            break;
                        }

                        list.Add(afterIndex);
                    }
                }
            }
            else
            {
                if (y > 0)
                {
                    var startY = Math.Max(0, y - IdiomWordCount - 1);
                    for (int i = y - 1; i >= startY; i--)
                    {
                        var beForIndex = GetIdiomWordIndexByCoordinate(x, i);
                        if (beForIndex == -1)
                        {
                            break;
                        }

                        list.Add(beForIndex);
                    }
                }

                if (list.Count < IdiomWordCount)
                {
                    var endY = Math.Min(WordMaxLengthOfSide - 1, y + IdiomWordCount - 1);
                    for (int i = y + 1; i <= endY; i++)
                    {
                        var afterIndex = GetIdiomWordIndexByCoordinate(x, i);
                        if (afterIndex == -1)
                        {
                            break;
                        }

                        list.Add(afterIndex);
                    }
                }
            }

            if (list.Count != IdiomWordCount)
            {
                return null;
            }

            return list;
        }

        /// <summary>
        /// Linear search over IdiomWords, returning the first cell at the coordinate. Out-of-board
        /// coordinates are logged and give -1, the same value as an empty in-board cell.
        /// </summary>
        public int GetIdiomWordIndexByCoordinate(int x, int y)
        {
            if (x < 0 || x >= WordMaxLengthOfSide || y < 0 || y >= WordMaxLengthOfSide)
            {
                LogManager.LogErrorFormat("Coordinate out rang: x:{0} y:{1}", x, y);
                return -1;
            }

            for (int i = 0; i < CurrentIdiomData.IdiomWords.Count; i++)
            {
                if (CurrentIdiomData.IdiomWords[i].X == x && CurrentIdiomData.IdiomWords[i].Y == y)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Groups cell indices by anti-diagonal X+Y, from the top-left corner towards the
        /// bottom-right, for k from 0 to 2 * (side - 1). Empty diagonals are dropped, so a group's
        /// position in the list need not equal k. Example: (0,0) forms the first group, then (1,0)
        /// and (0,1) share the next one.
        /// </summary>
        public List<List<int>> GetSortIndexsLeftUpToRightDown()
        {
            var bigger = new List<List<int>>();
            var total = 0;
            for (int k = 0; k <= (WordMaxLengthOfSide - 1) * 2; k++)
            {
                var list = new List<int>();
                for (int i = 0; i < CurrentIdiomData.IdiomWords.Count; i++)
                {
                    var iw = CurrentIdiomData.IdiomWords[i];
                    if (iw.X + iw.Y == k)
                    {
                        list.Add(i);
                        ++total;
                    }
                }

                if (list.Count > 0)
                {
                    bigger.Add(list);
                }
            }

            return bigger;
        }

        /// <summary>
        /// Same diagonal grouping, but cells marked IsHint are left out, so diagonals holding only
        /// hints vanish entirely.
        /// </summary>
        public List<List<int>> GetSortNotHintIndexsLeftUpToRightDown()
        {
            var bigger = new List<List<int>>();
            var total = 0;
            for (int k = 0; k <= (WordMaxLengthOfSide - 1) * 2; k++)
            {
                var list = new List<int>();
                for (int i = 0; i < CurrentIdiomData.IdiomWords.Count; i++)
                {
                    var iw = CurrentIdiomData.IdiomWords[i];
                    if (!iw.IsHint && iw.X + iw.Y == k)
                    {
                        list.Add(i);
                        ++total;
                    }
                }

                if (list.Count > 0)
                {
                    bigger.Add(list);
                }
            }

            return bigger;
        }

        /// <summary>
        /// Starts from a fresh IdiomState and only ever clears flags. Any unfinished non-sign
        /// answer clears IsDone, and any unfinished answer that is not IsRight clears IsRight.
        /// Non-answer and done cells do not affect the result.
        /// </summary>
        public IdiomState GetIdiomState(List<int> indexs)
        {
            var state = new IdiomState();

            for (int i = 0; i < indexs.Count; i++)
            {
                var index = indexs[i];
                var iw = CurrentIdiomData.GetIdiomWord(index);
                if (CurrentIdiomData.IsAnswer(index) && !iw.IsDone)
                {
                    if (!iw.IsSignWord)
                    {
                        state.IsDone = false;
                    }

                    if (!iw.IsRight)
                    {
                        state.IsRight = false;
                    }
                }
            }

            return state;
        }

        /// <summary>
        /// Weighted draw: random falls in [0, WeightTotal), and rows with positive weight are
        /// summed in table order until the running sum exceeds it. Example weights 3, 0, 5 and
        /// random 4: the first row reaches 3, the second is skipped, and the third reaches 8 &gt; 4
        /// and is chosen.
        /// </summary>
        public int GetTiaoZhanRewardTemplateId()
        {
            var index = -1;
            // Draws again while no row was chosen, which happens when random is at least the sum
            // of positive weights, or when the chosen row's weight is not positive.
            while (index == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateTiaoZhan>(index).Weight <= 0)
            {
                var random = Random.Range(0, TableTemplateTiaoZhan.WeightTotal);

                var total = 0;
                var isDone = false;
                // The foreach callback cannot break, so isDone keeps the first row that crosses
                // the threshold.
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateTiaoZhan>(tableRow =>
                {
                    if (tableRow.Weight <= 0)
                    {
                        return;
                    }

                    total += tableRow.Weight;
                    if (!isDone && total > random)
                    {
                        index = tableRow.TemplateId;
                        isDone = true;
                    }
                });
            }

            return index;
        }

        /// <summary>
        /// Uniform pick; Unity's integer Random.Range excludes the upper bound, so every list index
        /// from 0 to Count - 1 is possible.
        /// </summary>
        public TableTemplateDianGuWord GetIdiomDianWordId()
        {
            var list = TableTemplateDianGuWord.IdiomDianGuList;
            var random = Random.Range(0, list.Count);
            return list[random];
        }

        #endregion

        #region IdiomCollectionFunction

        /// <summary>
        /// Edits the dictionary held by the saved record and saves immediately. A new entry gets
        /// one counter per character of template.Idiom, so index must be below Idiom.Length. Once
        /// every counter is above zero, IsCollected becomes true, and this method never sets it
        /// back. Example: [1,0,2,1] with index 1 becomes [1,1,2,1] and is marked collected.
        /// </summary>
        public void SetIdiomDianGuDictionary(TableTemplateDianGuWord template, int index)
        {
            var dictionary = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.IdiomDianGuDictionary;
            var templateId = template.TemplateId;
            if (!dictionary.ContainsKey(templateId))
            {
                var nums = new List<int>();
                for (int i = 0; i < template.Idiom.Length; i++)
                {
                    nums.Add(0);
                }
                dictionary.Add(templateId, new RoleSetting.IdiomDianGuData(nums, true, false, true));
            }

            dictionary[templateId].WordNums[index] += 1;

            
            if (!dictionary[templateId].IsCollected)
            {
                var isCollected = true;
                foreach (var i in dictionary[templateId].WordNums)
                {
                    if (i <= 0)
                    {
                        isCollected = false;
                        break;
                    }
                }
                dictionary[templateId].IsCollected = isCollected;
            }

            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.IdiomDianGuDictionary = dictionary;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Clears IsFirstGet for an existing entry and saves. A template with no entry is left
        /// alone and nothing is saved.
        /// </summary>
        public void SetIdiomDianGuDictionaryFirstGet(TableTemplateDianGuWord template)
        {
            var dictionary = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.IdiomDianGuDictionary;
            var templateId = template.TemplateId;
            if (!dictionary.ContainsKey(templateId))
            {
                return;
            }

            dictionary[templateId].IsFirstGet = false;

            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.IdiomDianGuDictionary = dictionary;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Clears IsFirstReward for an existing entry and saves; a missing entry is a no-op.
        /// </summary>
        public void SetIdiomDianGuDictionaryFirstGetReward(TableTemplateDianGuWord template)
        {
            var dictionary = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.IdiomDianGuDictionary;
            var templateId = template.TemplateId;
            if (!dictionary.ContainsKey(templateId))
            {
                return;
            }

            dictionary[templateId].IsFirstReward = false;

            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.IdiomDianGuDictionary = dictionary;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }

        /// <summary>
        /// Takes one from every character counter, e.g. [1,1,2,1] becomes [0,0,1,0]. Counters have
        /// no lower bound here and IsCollected is left unchanged.
        /// </summary>
        public void SetIdiomDianGuDictionaryWordNum(TableTemplateDianGuWord template)
        {
            var dictionary = UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.IdiomDianGuDictionary;
            var templateId = template.TemplateId;
            if (!dictionary.ContainsKey(templateId))
            {
                return;
            }

            for (int i = 0; i < dictionary[templateId].WordNums.Count; i++)
            {
                dictionary[templateId].WordNums[i] -= 1;
            }
            
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.IdiomDianGuDictionary = dictionary;
            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
        }
        #endregion

        #region XiuLianFunction

        /// <summary>
        /// Same weighted draw and redraw rule as the TiaoZhan picker, over the XiuLian reward
        /// table.
        /// </summary>
        public int GetXiuLianRewardTemplateId()
        {
            var index = -1;
            while (index == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateXiuLian>(index).Weight <= 0)
            {
                var random = Random.Range(0, TableTemplateXiuLian.WeightTotal);

                var total = 0;
                var isDone = false;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateXiuLian>(tableRow =>
                {
                    if (tableRow.Weight <= 0)
                    {
                        return;
                    }

                    total += tableRow.Weight;
                    if (!isDone && total > random)
                    {
                        index = tableRow.TemplateId;
                        isDone = true;
                    }
                });
            }

            return index;
        }

        /// <summary>
        /// Cache-only load that leaves CurrentIdiomXiuLianData unchanged.
        /// </summary>
        public void PreloadIdiomXiuLianData(int level)
        {
            SetIdiomDataByXiuLianLevel(level, null);
        }

        /// <summary>
        /// Past the cap, the current RandomLevel is requested first, and its value is read before
        /// any reroll. A new RandomLevel is rolled only when action is null, then saved and
        /// prefetched. Below the cap, the next level is prefetched before the current one is
        /// loaded.
        /// </summary>
        public void CurrentXiuLianLevel(Action action)
        {
            if (IsMaxXiuLianLevel)
            {
                SetIdiomDataByXiuLianLevel(XiuLianDataLevel, action);

                if (action == null)
                {
                    RandomLevel = GetRandomLevel();
                }

                SaveData();

                if (!XiuLianIdiomDatas.ContainsKey(RandomLevel))
                {
                    PreloadIdiomXiuLianData(RandomLevel);
                }
            }
            else
            {
                if (!XiuLianIdiomDatas.ContainsKey(XiuLianLevel + 1))
                {
                    PreloadIdiomXiuLianData(XiuLianLevel + 1);
                }
                
                SetIdiomDataByXiuLianLevel(XiuLianDataLevel, action); 
                SaveData();

            }
        }

        /// <summary>
        /// Draws from 1 to MaxXiuLianLevelCount inclusive and redraws until the result differs from
        /// the current RandomLevel. The new value is stored in RandomLevel and also returned.
        /// </summary>
        public int GetRandomLevel()
        {
            var random = Random.Range(1, ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxXiuLianLevelCount + 1);
            while (random == RandomLevel)
            {
                random = Random.Range(1, ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxXiuLianLevelCount + 1);
            }

            RandomLevel = random;
            return RandomLevel;
        }

        /// <summary>
        /// Unlike TiaoZhan, each XiuLian level is its own file. The entry is added under the Level
        /// field read from JSON but looked up by the requested level, so the two must match for
        /// action to find the data.
        /// </summary>
        public void SetIdiomDataByXiuLianLevel(int level, Action action)
        {
            if (XiuLianIdiomDatas.ContainsKey(level))
            {
                if (action != null)
                {
                    CurrentIdiomXiuLianData = XiuLianIdiomDatas[level];
                    action.Invoke();
                }

                return;
            }

            var cdnIndex = string.Format(PathUtils.IdiomXiuLianCDNFilePath, level);
            ManagerMediator.HttpManager.DownloadFile(cdnIndex, str =>
            {
                var levelData = JsonUtility.FromJson<IdiomXiuLianLevelData>(str);

                for (int i = 0; i < levelData.IdiomDatas.Count; i++)
                {
                    levelData.IdiomDatas[i].Init();
                    // IsMaxXiuLianLevel is read when the download finishes, not when it was
                    // requested. Past the cap, the idioms also get InitId and are then sorted by
                    // Id.
                    if (IsMaxXiuLianLevel)
                    {
                        levelData.IdiomDatas[i].InitId();
                    }
                }

                if (IsMaxXiuLianLevel)
                {
                    levelData.IdiomDatas.Sort((a, b) => { return a.Id.CompareTo(b.Id); });
                }

                if (!XiuLianIdiomDatas.ContainsKey(level))
                {
                    XiuLianIdiomDatas.Add(levelData.Level, levelData);
                }

                if (action != null)
                {
                    CurrentIdiomXiuLianData = XiuLianIdiomDatas[level];
                    action.Invoke();
                }
            });
        }

        /// <summary>
        /// Integer division groups levels in threes: levels 0 to 2 give suffix Lv1, 3 to 5 give
        /// Lv2, and level 7 gives Lv3.
        /// </summary>
        public string LevelGuangIcon(int level)
        {
            return string.Format("Image_XiuLian_GuangHuan_Lv{0}", (level / 3) + 1);
        }

        public string LevelBodyIcon(int level)
        {
            return string.Format("Image_XiuLian_Body_Lv{0}", (level / 3) + 1);
        }

        public string LevelHeadIcon(int level)
        {
            return string.Format("Image_XiuLian_Head_Lv{0}", (level / 3) + 1);
        }

        public string LevelHeadBiaoQing(string biaoQing)
        {
            return string.Format("Image_XiuLian_BiaoQing_{0}", biaoQing);
        }

        /// <summary>
        /// The default index -1 selects the small image name. Any other index is appended to the
        /// large image name, e.g. icon "A" with index 2 gives "Image_ShouJi_DaTu_A2".
        /// </summary>
        public string DianGuIcon(string icon, int index = -1)
        {
            if (index == -1)
            {
                return string.Format("Image_ShouJi_XiaoTu_{0}", icon);
            }

            return string.Format("Image_ShouJi_DaTu_{0}{1}", icon, index);
        }

        #endregion

        /// <summary>
        /// Same cumulative-weight draw and redraw rule as the other reward pickers, over the DianGu
        /// table.
        /// </summary>
        public int GetDianGuRewardTemplateId()
        {
            var index = -1;
            while (index == -1 || ManagerMediator.DataManager.GetTableData<TableTemplateDianGu>(index).Weight <= 0)
            {
                var random = Random.Range(0, TableTemplateDianGu.WeightTotal);

                var total = 0;
                var isDone = false;
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateDianGu>(tableRow =>
                {
                    if (tableRow.Weight <= 0)
                    {
                        return;
                    }

                    total += tableRow.Weight;
                    if (!isDone && total > random)
                    {
                        index = tableRow.TemplateId;
                        isDone = true;
                    }
                });
            }

            return index;
        }
    }
}

/*
 * Reads repeated groups of columns from one table line into typed lists. TableDataArray<T> walks
 * up to a fixed number of slots and has its scratch element parse each slot through the
 * serializer. It keeps only the slots whose Valid check passes. Each element class defines how
 * many fields a slot spans, what marks it empty and how to skip it. The derived arrays add
 * equality and conversion helpers.
 */
using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// A single int column, where -1 marks an empty slot.
    /// </summary>
    public class IntDataArrayElement : ITableDataArrayElement
    {
        public int Param;

        public void MapData(ITableSerializer s, int lineIndex)
        {
            s.Parse(lineIndex, ref Param);
        }

        public void SkipField(ITableSerializer s, int lineIndex)
        {
            s.SkipField(lineIndex);
        }

        public bool Valid
        {
            get { return !(-1 == Param); }
        }
    }

    public class StringDataArray : TableDataArray<StringDataArrayElement>
    {
        public StringDataArray(int maxCount)
            : base(maxCount)
        {
        }

        /// <summary>
        /// With no elements the loop never runs, so any values, even null, compare equal. Otherwise
        /// the lengths must match and each pair must be ordinally equal, checked from the last
        /// index down.
        /// </summary>
        public bool IsEqual(string[] values)
        {
            if (Count > 0)
            {
                if (null == values || Count != values.Length)
                {
                    return false;
                }
            }
            for (int i = Count - 1; i >= 0; --i)
            {
                if (0 != string.Compare(Elements[i].Param, values[i], StringComparison.Ordinal))
                    return false;
            }

            return true;
        }
    }

    public class StringDataArrayElement : ITableDataArrayElement
    {
        public string Param;

        public void MapData(ITableSerializer s, int lineIndex)
        {
            s.Parse(lineIndex, ref Param);
        }

        public void SkipField(ITableSerializer s, int lineIndex)
        {
            s.SkipField(lineIndex);
        }

        public bool Valid
        {
            get { return !string.IsNullOrEmpty(Param); }
        }
    }

    /// <summary>
    /// Holds up to _maxCount slots parsed from one line. Elements keeps only the valid ones, in
    /// column order, so Count can be less than _maxCount.
    /// </summary>
    public class TableDataArray<T> : ICloneable where T : class, ITableDataArrayElement, new()
    {
        private int _maxCount;
        public System.Collections.Generic.List<T> Elements = new System.Collections.Generic.List<T>();
        /// <summary>
        /// Scratch instance that each slot is parsed into. It is added to Elements only when valid
        /// and then replaced, so stored elements are never overwritten.
        /// </summary>
        private T _mapElement = new T();

        public TableDataArray(int maxCount)
        {
            _maxCount = maxCount;
        }

        protected TableDataArray(System.Collections.Generic.List<T> elements)
        {
            Elements.AddRange(elements);
            _maxCount = Elements.Count;
        }

        /// <summary>
        /// The post-increment test makes i the 1-based number of the slot being read. With
        /// isStopAfterInvalid, the first empty slot ends the array; otherwise empty slots are
        /// dropped and reading goes on.
        /// </summary>
        public virtual void MapData(ITableSerializer s, int lineIndex, bool isStopAfterInvalid = true)
        {
            for (var i = 0; i++ < _maxCount;)
            {
                try
                {
                    _mapElement.MapData(s, lineIndex);
                    if (false == _mapElement.Valid)
                    {
                        if (isStopAfterInvalid)
                        {
                            // Skips the slots not yet read, so the serializer ends past the whole
                            // array. With _maxCount 5 and slot 3 empty, j starts at 2 and two
                            // slots are skipped, each by the element's own field count.
                            for (var j = _maxCount - i; j-- > 0;)
                            {
                                _mapElement.SkipField(s, lineIndex);
                            }
                            break;
                        }
                        // The invalid scratch element is kept and overwritten by the next slot.
                        continue;
                    }

                    Elements.Add(_mapElement);
                    _mapElement = new T();
                }
                catch (Exception e)
                {
                    // A parse failure, such as a malformed time string, is logged and ends the
                    // loop, leaving the remaining slots unread.
                    LogManager.LogException(e);
                    break;
                }
            }
        }

        /// <summary>
        /// Advances past _maxCount single fields without parsing any.
        /// </summary>
        public void SkipField(ITableSerializer s, int lineIndex)
        {
            for (var i = 0; i < _maxCount; ++i)
            {
                s.SkipField(lineIndex);
            }
        }

        public int Count
        {
            get { return Elements.Count; }
        }

        /// <summary>
        /// An out-of-range index returns null rather than throwing.
        /// </summary>
        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Elements.Count)
                    return null;
                return Elements[index];
            }
        }

        /// <summary>
        /// The clone gets its own list holding the same element objects. It also gets its own
        /// scratch element, so parsing into one copy never touches the other.
        /// </summary>
        public object Clone()
        {
            var clone = (TableDataArray<T>)MemberwiseClone();
            clone.Elements = new System.Collections.Generic.List<T>(Elements);
            clone._mapElement = new T();
            return clone;
        }

        /// <summary>
        /// Appends the other array's element objects and adds its slot count to this one's, then
        /// returns this for chaining.
        /// </summary>
        public TableDataArray<T> AddRangle(TableDataArray<T> tableDataArray)
        {
            _maxCount += tableDataArray._maxCount;
            Elements.AddRange(tableDataArray.Elements);
            return this;
        }

        public void Clear(int maxCount)
        {
            _maxCount = maxCount;
            Elements.Clear();
        }
    }

    /// <summary>
    /// Two columns per slot, but only MatterId decides emptiness. SkipField skips both columns to
    /// stay aligned.
    /// </summary>
    public class TableTemplateDropData : ITableDataArrayElement
    {
        public int MatterId;
        public int Prob;

        public void MapData(ITableSerializer s, int lineIndex)
        {
            s.Parse(lineIndex, ref MatterId);
            s.Parse(lineIndex, ref Prob);
        }

        public bool Valid
        {
            get { return !(-1 == MatterId); }
        }

        public void SkipField(ITableSerializer s, int lineIndex)
        {
            s.SkipField(lineIndex);
            s.SkipField(lineIndex);
        }
    }

    public class TimeSpanOfDayArray : TableDataArray<TimeSpanOfDayArrayElement>
    {
        public TimeSpanOfDayArray(int maxCount)
            : base(maxCount)
        {
        }

        /// <summary>
        /// Builds the array from existing elements, with the slot count set to the list length.
        /// </summary>
        public TimeSpanOfDayArray(System.Collections.Generic.List<TimeSpanOfDayArrayElement> elements)
            : base(elements)
        {
        }
    }

    public class TimeSpanOfDayArrayElement : ITableDataArrayElement
    {
        public string TimeStr;
        public TimeSpan TimeSpan;

        public void MapData(ITableSerializer s, int lineIndex)
        {
            TimeStr = string.Empty;
            s.Parse(lineIndex, ref TimeStr);
            if (string.IsNullOrEmpty(TimeStr))
            {
                Valid = false;
                return;
            }
            Valid = true;
            // TimeSpan.Parse accepts text such as "08:30" (8 h 30 min) and throws on malformed
            // text, which TableDataArray.MapData catches and logs.
            TimeSpan = TimeSpan.Parse(TimeStr);
        }

        public void SkipField(ITableSerializer s, int lineIndex)
        {
            s.SkipField(lineIndex);
        }

        public bool Valid { get; set; }
    }

    public class TwoIntDataArrayElement : ITableDataArrayElement
    {
        public int First;
        public int Second;

        public void MapData(ITableSerializer s, int lineIndex)
        {
            s.Parse(lineIndex, ref First);
            s.Parse(lineIndex, ref Second);
        }

        public void SkipField(ITableSerializer s, int lineIndex)
        {
            s.SkipField(lineIndex);
            s.SkipField(lineIndex);
        }

        public bool Valid
        {
            get { return -1 != First && !(-1 == Second); }
        }
    }

    public class WeekTimeSpanOfDayArray : TableDataArray<WeekTimeSpanOfDayArrayElement>
    {
        public WeekTimeSpanOfDayArray(int maxCount)
            : base(maxCount)
        {
        }

        /// <summary>
        /// Converts plain daily times into entries with IsWeek false; WeekDay stays at its default
        /// of 0.
        /// </summary>
        public WeekTimeSpanOfDayArray(TimeSpanOfDayArray timeSpanOfDayArray)
            : base(timeSpanOfDayArray.Count)
        {
            foreach (var element in timeSpanOfDayArray.Elements)
            {
                Elements.Add(new WeekTimeSpanOfDayArrayElement() { IsWeek = false, TimeSpan = element.TimeSpan });
            }
        }
    }

    public class WeekTimeSpanOfDayArrayElement : ITableDataArrayElement
    {
        public bool IsWeek;
        public int WeekDay;
        public TimeSpan TimeSpan;

        public void MapData(ITableSerializer s, int lineIndex)
        {
            // Entries read from a table are marked weekly; the conversion constructor above
            // creates the non-weekly ones.
            IsWeek = true;
            string timeStr = string.Empty;
            s.Parse(lineIndex, ref WeekDay);
            s.Parse(lineIndex, ref timeStr);
            if (string.IsNullOrEmpty(timeStr))
            {
                Valid = false;
                return;
            }
            Valid = true;
            TimeSpan = TimeSpan.Parse(timeStr);
        }

        public void SkipField(ITableSerializer s, int lineIndex)
        {
            s.SkipField(lineIndex);
            s.SkipField(lineIndex);
        }

        public bool Valid { get; set; }
    }
}

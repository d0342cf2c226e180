/*
 * Runs a list of tasks one after another, ticking only the front task until it reports done, then
 * ending it, removing it and starting the next. A task finishes either when its summed tick time
 * passes a set duration or when a supplied predicate returns true, and every task callback logs
 * exceptions instead of throwing them. Meanwhile ProcessedPercent rises by a fixed step each tick
 * but never beyond the share of the queue the front task will complete. The queue ends and raises
 * EndSignal only when no tasks remain and that percentage reaches 1; Tick does nothing until Start
 * is called.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public class TaskQueue : GuidObject
    {
        private const int ProcessingActionIndex = 0;
        /// <summary>
        /// Floor that Start applies to TotalTimeInSeconds, so a queue of predicate tasks, which
        /// each add 0, still reports 0.5 seconds.
        /// </summary>
        private const float MinProcessTimeInSeconds = 0.5f;
        private const float MaxProcessSpeedInSeconds = 4.0f;
        private const float MinProcessSpeedInSeconds = 0.8f;
        private const float ProcessSpeedGrowthInSeconds = 0.4f;
        /// <summary>
        /// A single step of the queue; the TaskQueue back-reference turns every callback into a
        /// no-op once the owning queue is flagged for destruction.
        /// </summary>
        public class Task
        {
            private readonly Action _start;
            private readonly Action<float> _tick;
            private readonly Action _end;
            private readonly Func<bool> _isEnd;
            private readonly bool _isUseTime;
            public TaskQueue TaskQueue;
            private float _processedTimeInSeconds;
            private readonly float _totalTimeInSeconds;
            public float TotalTimeInSeconds
            {
                get { return _totalTimeInSeconds; }
            }

            /// <summary>
            /// Predicate form: the task ends when isEnd returns true, and with a null predicate it
            /// never ends.
            /// </summary>
            public Task(Action start, Action<float> tick, Action end, Func<bool> isEnd)
            {
                _start = start;
                _tick = tick;
                _end = end;
                _isEnd = isEnd;
                _isUseTime = false;
                _processedTimeInSeconds = 0.0f;
                _totalTimeInSeconds = 0.0f;
            }

            /// <summary>
            /// Timed form: each tick adds its delta until the sum passes the total.
            /// </summary>
            public Task(Action start, Action<float> tick, Action end, float totalTimeInSeconds)
            {
                _start = start;
                _tick = tick;
                _end = end;
                _isEnd = null;
                _isUseTime = true;
                _processedTimeInSeconds = 0.0f;
                _totalTimeInSeconds = totalTimeInSeconds;
            }

            public void Start()
            {
                try
                {
                    if (null != this.TaskQueue && this.TaskQueue.IsNeedDestroy)
                    {
                        return;
                    }
                    if (null == _start)
                    {
                        return;
                    }
                    _start();
                }
                catch (Exception e)
                {
                    LogManager.LogException(e);
                }
            }

            public void Tick(float deltaTimeInSecond)
            {
                try
                {
                    if (null != this.TaskQueue && this.TaskQueue.IsNeedDestroy)
                    {
                        return;
                    }
                    if (_isUseTime)
                    {
                        _processedTimeInSeconds += deltaTimeInSecond;
                    }
                    if (null != _tick)
                    {
                        _tick(deltaTimeInSecond);
                    }
                }
                catch (Exception e)
                {
                    LogManager.LogException(e);
                }
            }

            public void End()
            {
                try
                {
                    if (null != this.TaskQueue && this.TaskQueue.IsNeedDestroy)
                    {
                        return;
                    }
                    if (null == _end)
                    {
                        return;
                    }
                    _end();
                }
                catch (Exception e)
                {
                    LogManager.LogException(e);
                }
            }

            public bool IsEnd()
            {
                try
                {
                    // The time test is strict: with a total of 0.5 and ticks of 0.2 the sums are
                    // 0.2, 0.4 and 0.6, so the task ends on the third tick. A predicate that
                    // throws counts as done, so the queue cannot stall on it.
                    return _isUseTime ? (_processedTimeInSeconds > _totalTimeInSeconds) : (null != _isEnd && _isEnd()); 
                }
                catch (Exception e)
                {
                    LogManager.LogException(e);
                    return true;
                }
            }
        }

        public string GroupName { get; private set; }

        public float TotalTimeInSeconds { get; private set; }

        public float ProcessedPercent { get; private set; }

        public Action EndSignal;

        private bool _isStarting = false;

        private bool _pause;

        /// <summary>
        /// Pending tasks; index 0 is the task in progress, and it is removed only after its End has
        /// run.
        /// </summary>
        private readonly List<Task> _actions = new List<Task>();

        /// <summary>
        /// Number of tasks ever added and never reduced, so it is the denominator of both progress
        /// fractions.
        /// </summary>
        private int _queueTotalSize;

        private Task _processingTask
        {
            get { return _actions.Count > 0 ? _actions[ProcessingActionIndex] : null; }
        }

        private float QueueProcessPercent
        {
            // Share of tasks already removed: with 4 added and 3 left this is 1 - 3/4 = 0.25.
            get { return _queueTotalSize > 0 ? (1.0f - MathUtils.SafeDivideFloat(_actions.Count, _queueTotalSize)) : 1.0f; }
        }

        private float QueueProcessPercentEnd
        {
            // Share that will be done once the front task finishes: with 4 added and 3 left this
            // is 1 - 2/4 = 0.5, the cap on ProcessedPercent while that task runs.
            get { return (_queueTotalSize > 0 && _actions.Count > 0) ? (1.0f - (float) (_actions.Count - 1)/(float) _queueTotalSize) : 1.0f; }
        }

        public TaskQueue(ulong guid, string groupName = null) : base(guid)
        {
            GroupName = groupName;
        }

        /// <summary>
        /// Returns the queue so calls can be chained; predicate tasks add 0 to the total time, and
        /// tasks added after Start wait their turn.
        /// </summary>
        public TaskQueue AddTaskQueue(Task task)
        {
            if (null == task)
            {
                return null;
            }
            _actions.Add(task);
            _queueTotalSize += 1;
            TotalTimeInSeconds += task.TotalTimeInSeconds;
            task.TaskQueue = this;
            return this;
        }

        public TaskQueue AddTaskQueue(Action start, Action<float> tick = null, Action end = null, Func<bool> isEnd = null, float totalTimeInSeconds = 0.0f)
        {
            // A non-null predicate selects the predicate form, and totalTimeInSeconds is then
            // ignored.
            return AddTaskQueue(null != isEnd ? new Task(start, tick, end, isEnd) : new Task(start, tick, end, totalTimeInSeconds));
        }

        public TaskQueue AddTaskQueue(Action start, float totalTimeInSeconds)
        {
            return AddTaskQueue(new Task(start, null, null, totalTimeInSeconds));
        }

        /// <summary>
        /// The default of false resumes; while paused Tick returns early, so timed tasks gather no
        /// time.
        /// </summary>
        public void PauseOrRestart(bool isPause = false)
        {
            _pause = isPause;
        }

        /// <summary>
        /// Also called internally after each task is removed, which starts the new front task and
        /// snaps ProcessedPercent to the completed share. A null endAction keeps any EndSignal set
        /// earlier.
        /// </summary>
        public void Start(Action endAction = null)
        {
            if (IsNeedDestroy)
            {
                return;
            }
            _isStarting = true;
            TotalTimeInSeconds = Math.Max(TotalTimeInSeconds, MinProcessTimeInSeconds);
            ProcessedPercent = QueueProcessPercent;
            if (null != endAction)
            {
                EndSignal = endAction;
            }
            if (null != _processingTask)
            {
                _processingTask.Start();
            }
        }

        public override void Tick(float deltaTimeInSecond)
        {
            try
            {
                // Nothing advances before Start, while paused, or once the queue is flagged for
                // destruction.
                if (!_isStarting || IsNeedDestroy || _pause)
                {
                    return;
                }
                TickPercent(deltaTimeInSecond);
                TickProcess(deltaTimeInSecond);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        private void TickPercent(float deltaTimeInSecond)
        {
            // The step is fixed per tick and ignores the delta, so filling a task's share takes a
            // count of ticks rather than a duration: a share of 0.25 needs eight ticks.
            ProcessedPercent += 0.034f;
            if (ProcessedPercent > QueueProcessPercentEnd)
            {
                ProcessedPercent = QueueProcessPercentEnd;
            }
        }

        private void TickProcess(float deltaTimeInSecond)
        {
            // Checked before the task tick; once the last task is removed the cap becomes 1, so
            // the queue ends on the first tick where ProcessedPercent has climbed to 1.
            if (IsEnd())
            {
                End();
            }
            if (null == _processingTask)
            {
                return;
            }
            _processingTask.Tick(deltaTimeInSecond);
            if (_processingTask.IsEnd())
            {
                // The task's End runs before its removal, and Start then begins the next task in
                // the same tick; when none remains, Start is skipped and the queue waits for
                // IsEnd.
                _processingTask.End();
                if (_actions.Count > 0)
                {
                    _actions.RemoveAt(ProcessingActionIndex);
                }
                if (null != _processingTask)
                {
                    Start();
                }
            }
        }

        public bool IsEnd()
        {
            if (_actions.Count <= 0 && ProcessedPercent >= 1.0f)
            {
                return true;
            }
            return false;
        }

        private void End()
        {
            // Guard so EndSignal fires at most once.
            if (IsNeedDestroy)
            {
                return;
            }
            ProcessedPercent = 1.0f;
            // Flagged before EndSignal runs, so Tick returns early from then on.
            IsNeedDestroy = true;
            if (null != EndSignal)
            {
                EndSignal();
            }
        }
    }
}

/*
 * Creates, starts and tracks task queues for one-off delays, repeated actions and per-frame
 * ticking, with each helper building a fresh single-task queue through Create. Create registers
 * the queue with the object manager base and, when a group name is given, indexes its GUID under
 * that name. StopGroup uses that index to destroy a group's queues together, and
 * DestroyObjectReally and Destroy keep the index in step with the queues that still exist. The
 * delay helpers run their callbacks at once when the wait is already over.
 */
using System;
using Wintellect.PowerCollections;

namespace com.bribevex.Common
{
    public class TaskQueueManager : ObjectManager<TaskQueue>
    {
        /// <summary>
        /// Maps a group name to its queue GUIDs; the true argument allows duplicate values under
        /// one key.
        /// </summary>
        private readonly MultiDictionary<string, ulong> _groupDictionary = new MultiDictionary<string, ulong>(true);

        public void DelayActionAfterFrames(Action end, string groupName = null)
        {
            // A fixed 0.02-second wait handled as a timed task, not a count of frames.
            const float delayTimeInSeconds = 1 / 50.0f;
            DelayAction(end, delayTimeInSeconds, groupName);
        }

        public void DelayAction(Action end, float delayTimeInSeconds, string groupName = null)
        {
            // A zero or negative delay runs end synchronously and creates no queue.
            if (0 >= delayTimeInSeconds)
            {
                if (null != end) end();
                return;
            }
            Create(groupName).AddTaskQueue(null, null, end, null, delayTimeInSeconds).Start();
        }

        public void DelayAction(Action end, Func<bool> isEnd, string groupName = null)
        {
            // isEnd is called here without a null check, so it must be supplied; if it already
            // holds, end runs at once.
            if (isEnd())
            {
                if (null != end) end();
                return;
            }
            Create(groupName).AddTaskQueue(null, null, end, isEnd).Start();
        }

        public void DelayAction(Action start, Action end, float delayTimeInSeconds, string groupName = null)
        {
            if (delayTimeInSeconds <= 0)
            {
                if (null != start)
                {
                    start();
                }
                if (null != end)
                {
                    end();
                }
                return;
            }
            // start runs synchronously inside Start, and end runs after the delay.
            Create(groupName).AddTaskQueue(start, null, end, null, delayTimeInSeconds).Start();
        }

        /// <summary>
        /// Returns the running queue, or null when isEnd already held and both callbacks ran
        /// synchronously.
        /// </summary>
        public TaskQueue DelayAction(Action start, Action end, Func<bool> isEnd, string groupName = null)
        {
            if (isEnd())
            {
                if (null != start)
                {
                    start();
                }
                if (null != end)
                {
                    end();
                }
                return null;
            }
            var taskQueue = Create(groupName).AddTaskQueue(start, null, end, isEnd);
            taskQueue.Start();
            return taskQueue;
        }

        /// <summary>
        /// Repeats action every totalTimeInSeconds with no limit: each queue's end callback runs
        /// action and schedules a new queue, so StopGroup on a non-empty group name is the way
        /// shown here to stop it.
        /// </summary>
        public void LoopAction(Action action, float totalTimeInSeconds, bool doActionFirst = true, string groupName = null)
        {
            if (0 >= totalTimeInSeconds)
            {
                LogManager.LogError("循环时间不能小于等于0");
                return;
            }
            if (doActionFirst)
            {
                action();
            }
            Create(groupName).AddTaskQueue(null, null, () =>
            {
                action();
                LoopAction(action, totalTimeInSeconds, false, groupName);
            }, null, totalTimeInSeconds).Start();
        }

        /// <summary>
        /// A times value of -1 means unlimited; otherwise each run decrements it and the group is
        /// stopped at 0. With times 3 and doActionFirst true, the first run leaves 2, two timed
        /// runs leave 1 and then 0, and StopGroup ends the loop after three runs. The period is
        /// read again from getTotalTimeInSeconds on every cycle.
        /// </summary>
        public void LoopAction(Action action, Func<float> getTotalTimeInSeconds, bool doActionFirst = true, string groupName = null, int times = -1)
        {
            if (doActionFirst)
            {
                if (null != action)
                {
                    action();
                }
                if (-1 != times)
                {
                    times--;
                    if (times <= 0)
                    {
                        StopGroup(groupName);
                        return;
                    }
                }
            }
            Create(groupName).AddTaskQueue(null, null, () =>
            {
                if (null != action)
                {
                    action();
                }
                if (-1 != times)
                {
                    times--;
                    if (times <= 0)
                    {
                        StopGroup(groupName);
                        return;
                    }
                }
                LoopAction(action, getTotalTimeInSeconds, false, groupName, times);
            }, null, getTotalTimeInSeconds()).Start();
        }

        public void TickAction(Action<float> tick, Action end, float totalTimeInSeconds, string groupName = null)
        {
            // tick receives each frame's delta until the time has passed, then end runs.
            Create(groupName).AddTaskQueue(null, tick, end, null, totalTimeInSeconds).Start();
        }

        public void TickAction(Action<float> tick, Action end, Func<bool> isEnd, string groupName = null)
        {
            Create(groupName).AddTaskQueue(null, tick, end, isEnd).Start();
        }

        public TaskQueue Create(string groupName = null)
        {
            var guid = ManagerMediator.GuidGenerator.GenerateGUID(ObjectType.TaskQueue);
            return Create(guid, groupName);
        }

        /// <summary>
        /// A queue with no group name is not indexed, so StopGroup cannot reach it.
        /// </summary>
        private TaskQueue Create(ulong guid, string groupName)
        {
            var taskQueue = new TaskQueue(guid, groupName);
            Add(taskQueue);
            if (!string.IsNullOrEmpty(groupName))
            {
                _groupDictionary.Add(groupName, taskQueue.Guid);
            }
            return taskQueue;
        }

        public void StopGroup(string groupName)
        {
            if (string.IsNullOrEmpty(groupName) || !_groupDictionary.ContainsKey(groupName))
            {
                return;
            }
            // The GUIDs are copied to an array before destroying, so the loop does not walk a
            // collection that destruction may change.
            var groups = _groupDictionary[groupName].ToArray();
            if (null == groups)
            {
                return;
            }
            for (var i = groups.Length - 1; i >= 0; i--)
            {
                DestroyObject(groups[i]);
            }
            _groupDictionary.Remove(groupName);
        }

        protected override void DestroyObjectReally(TaskQueue obj)
        {
            // Drops the GUID from its group before base teardown so the index does not keep a
            // destroyed queue.
            if (!string.IsNullOrEmpty(obj.GroupName) && _groupDictionary.Contains(obj.GroupName, obj.Guid))
            {
                _groupDictionary.Remove(obj.GroupName, obj.Guid); 
            }
            base.DestroyObjectReally(obj);
        }


        public override void Destroy()
        {
            // The group index is cleared before the base teardown.
            _groupDictionary.Clear();
            base.Destroy();
        }
    }
}

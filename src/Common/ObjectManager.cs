/*
 * Keeps objects of one kind keyed by a ulong GUID and defers inserting and removing them until
 * Tick, so the live collection changes only at fixed points in the frame. Add and Remove put
 * entries into _needAdds and _needDestroys. Tick first destroys the queued GUIDs, then merges
 * pending adds, then ticks every live object and queues any that set IsNeedDestroy for the next
 * Tick. Lookups and alive-lists see both live and pending objects, while DestroyObjectImmediately
 * and Destroy skip the queues and call DestroyObjectReally at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.bribevex.Common
{
    public abstract class ObjectManager<T> : IObjectManager where T : class, IObject
    {
        /// <summary>
        /// _objects ,_needDestroys要区分
        /// </summary>
        private readonly SortedDictionary<ulong, T> _objects = new SortedDictionary<ulong, T>();

        /// <summary>
        /// GUIDs waiting to be removed at the start of the next Tick.
        /// </summary>
        private readonly List<ulong> _needDestroys = new List<ulong>();
        /// <summary>
        /// Objects added since the last Tick; they join _objects on the next Tick.
        /// </summary>
        private readonly SortedDictionary<ulong, T> _needAdds = new SortedDictionary<ulong, T>();

        /// <summary>
        /// 由于怪物的增减是无序的，时序上，我们要保证只在Tick的时候删除，删除前要先执行关闭功能并由于构造需要时间必须延迟添加。
        /// </summary>
        public void Tick(float deltaTimeInSecond)
        {
            try
            {
                if (_objects == null)
                {
                    return;
                }

                if (_needDestroys.Count > 0)
                {
                    foreach (var guid in _needDestroys)
                    {
                        // Skips GUIDs that are no longer live, for example ones already removed by
                        // DestroyObjectImmediately.
                        if (_objects.ContainsKey(guid))
                        {
                            var obj = _objects[guid];
                            _objects.Remove(guid);
                            DestroyObjectReally(obj);
                        }
                    }

                    _needDestroys.Clear();
                }

                if (_needAdds.Count > 0)
                {
                    foreach (var item in _needAdds)
                    {
                        if (item.Value == null)
                            continue;

                        // If the GUID is already live, the clash is logged and the pending object
                        // leaves the queue without being destroyed.
                        if (_objects.ContainsKey(item.Key))
                        {
                            LogManager.LogError("_objects exist key, ", item.Key);
                            continue;
                        }

                        _objects.Add(item.Key, item.Value);
                    }

                    _needAdds.Clear();
                }

                // An object that sets IsNeedDestroy during its own Tick is only queued through
                // Remove, because removing from _objects while enumerating its Values would throw.
                // It is destroyed at the start of the following Tick.
                foreach (var obj in _objects.Values)
                {
                    if (obj == null)
                        continue;

                    obj.Tick(deltaTimeInSecond);
                    if (obj.IsNeedDestroy)
                    {
                        Remove(obj);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and ends this Tick early, so objects after the failing
                // one are not ticked this frame.
                LogManager.LogException(e);
            }
        }

        /// <summary>
        /// Ticks only live objects; pending adds get no fixed tick until they are merged.
        /// </summary>
        public void FixedTick(float deltaTimeInSecond)
        {
            foreach (var obj in _objects.Values)
            {
                if (obj == null)
                    continue;
                obj.FixedTick(deltaTimeInSecond);
            }
        }

        /// <summary>
        /// Returns null for an invalid GUID or when nothing matches. It looks in live objects first
        /// and then in pending adds, so an object can be found right after Add.
        /// </summary>
        public T GetObjectByGUID(ulong guid)
        {
            if (!GUID.IsValid(guid))
            {
                return null;
            }

            T obj;
            if (!_objects.TryGetValue(guid, out obj))
            {
                obj = null;
            }

            if (obj == null)
            {
                if (!_needAdds.TryGetValue(guid, out obj))
                {
                    obj = null;
                }
            }

            return obj;
        }

        /// <summary>
        /// 真正删除部分由ObjectManager处理
        /// 继承应实现该函数，该函数实现应不调用base
        /// </summary>
        public virtual void DestroyObject(ulong guid)
        {
            DestroyObject(GetObjectByGUID(guid));
        }

        /// <summary>
        /// 真正删除部分由ObjectManager处理
        /// 继承应实现该函数，该函数实现应不调用base
        /// </summary>
        public virtual void DestroyObject(T obj)
        {
            // Only sets the flag. On the next Tick the object is ticked once more and queued, and
            // it is destroyed and removed at the start of the Tick after that.
            if (obj == null)
                return;
            obj.IsNeedDestroy = true;
        }

        /// <summary>
        /// 真正删除部分由ObjectManager处理
        /// 继承应实现该函数，该函数实现应不调用base,
        /// 用于繁忙删除需求
        /// </summary>
        public virtual void DestroyObjectImmediately(ulong guid)
        {
            DestroyObjectImmediately(GetObjectByGUID(guid));
        }

        /// <summary>
        /// 真正删除部分由ObjectManager处理
        /// 用于繁忙删除需求
        /// </summary>
        public void DestroyObjectImmediately(T obj)
        {
            if (obj == null)
                return;
            // Destroys the object first, then drops its GUID from all three collections so no
            // later Tick touches it.
            DestroyObjectReally(obj);
            _needAdds.Remove(obj.Guid);
            _needDestroys.Remove(obj.Guid);
            _objects.Remove(obj.Guid);
        }

        /// <summary>
        ///获取当前活着的GUID列表 （_objects，_needAdds)
        /// </summary>
        public List<ulong> GetAllAliveObjectGuids()
        {
            // Builds a new list on each call, with live keys first and then pending keys. Objects
            // flagged for destruction but not yet removed are still included.
            List<ulong> tmpObjList = _objects.Keys.ToList();
            tmpObjList.AddRange(_needAdds.Keys.ToList());
            return tmpObjList;
        }

        /// <summary>
        /// 获取当前活着的对象列表 （_objects，_needAdds)
        /// </summary>
        public List<T> GetAllAliveObjects()
        {
            List<T> tmpObjList = _objects.Values.ToList();
            tmpObjList.AddRange(_needAdds.Values.ToList());
            return tmpObjList;
        }

        /// <summary>
        /// 若重载此方法， 必须调用父类的该方法
        /// 只关心当前对象的内存释放，不包括关联物体，
        /// 关联物体应该在单个对象的销毁实现里处理，如果关联物体各个模块间耦合，
        /// ObjectManager的，关联物体的释放会造成非必要代码各处蔓延
        /// </summary>
        public virtual void Destroy()
        {
            if (_objects != null)
            {
                // Destroys every live and pending object directly. _needDestroys is only cleared,
                // since its GUIDs came from live objects already destroyed above.
                foreach (var o in _objects.Values)
                {
                    DestroyObjectReally(o);
                }
                _objects.Clear();

                foreach (var needAddObj in _needAdds.Values)
                {
                    DestroyObjectReally(needAddObj);
                }
                _needAdds.Clear();
                _needDestroys.Clear();
            }
        }

        protected virtual void Add(T obj)
        {
            if (obj == null)
            {
                return;
            }

            // With a duplicate GUID, the existing object is destroyed immediately and replaced;
            // without this step, _needAdds.Add would throw when the GUID is already pending.
            if (_objects.ContainsKey(obj.Guid) || _needAdds.ContainsKey(obj.Guid))
            {
                DestroyObjectImmediately(obj.Guid);
            }

            _needAdds.Add(obj.Guid, obj);
        }

        private void Remove(T obj)
        {
            if (obj == null)
            {
                return;
            }

            // Only queues the GUID; Tick does the removal.
            _needDestroys.Add(obj.Guid);
        }

        /// <summary>
        /// 抽象类，此函数若重载，对应的DestroyObject的重载时也应该重载，此父类的方法只释放obj,部分其他比如删除剩余buff特效，子弹物理要根据具体实现
        /// </summary>
        protected virtual void DestroyObjectReally(T obj)
        {
            if (obj == null)
            {
                return;
            }

            obj.IsNeedDestroy = true;
            obj.Destroy();
        }
    }
}

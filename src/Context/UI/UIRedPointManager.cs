/*
 * Tracks red-dot markers as a tree keyed by integer id, where each node stores its parent id
 * (LastId) and its child ids (NodeIdList). Nodes must be registered with InitRedPoint before use.
 * SetRedPoint then either turns a node on and walks up setting every ancestor on, or turns it off
 * and has each ancestor recompute from the leaves beneath it. GetShowOrHideRedPointByRedId reads a
 * node's stored flag, and lookups of unknown ids log an error instead of throwing.
 */
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    public class UIRedPointManager : Singleton<UIRedPointManager>
    {
        /// <summary>
        /// Every node registered by InitRedPoint, keyed by its own id; parent and child links are
        /// stored as ids and resolved through this map on each walk.
        /// </summary>
        private readonly Dictionary<int, RedPoint> RedPointsDictionary = new Dictionary<int, RedPoint>();

        public void SetRedPoint(RedPointNameDefine.RedPointNameType id, bool show)
        {
            SetRedPoint((int) id, show);
        }

        /// <summary>
        /// Nothing propagates when the flag already matches. Example: leaf 5 and leaf 6 sit under
        /// 3, which sits under 1, and 6 is shown; hiding 5 recomputes 3 and then 1, and both stay
        /// true because 6 is still on. Ancestors are derived only from nodes without children, so a
        /// flag set directly on an inner node is overridden when its parents recompute.
        /// </summary>
        public void SetRedPoint(int id, bool show)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(id, out redPoint);
            if (redPoint != null)
            {
                if (redPoint.IsShow == show)
                    return;
                redPoint.IsShow = show;
                if (show)
                    SetRedPointShow(redPoint.SelfId);
                else
                    SetRedPointFalse(redPoint.LastId);
            }
            else
            {
                // An unregistered id is logged and not added; InitRedPoint is the only place nodes
                // are created.
                LogManager.LogError("找不到红点Id = " + id);
            }
        }

        /// <summary>
        /// Clears this node and its subtree, but stops descending at any node that is already
        /// false, so shown nodes beneath a hidden one stay shown. Parents are not recomputed, and
        /// an unknown id is ignored without a log.
        /// </summary>
        public void SetAllRedPointFalseFromSelfId(int id)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(id, out redPoint);
            if (redPoint != null)
            {
                if (redPoint.IsShow == false)
                    return;
                redPoint.IsShow = false;
                for (var i = 0; i < redPoint.NodeIdList.Count; i++)
                {
                    SetAllRedPointFalseFromSelfId(redPoint.NodeIdList[i]);
                }
            }
        }

        /// <summary>
        /// Creates the node on first call; later calls with the same id only add a child link, so
        /// lastNode is taken from the first call alone. A nodeId of zero or less means no child.
        /// Example: InitRedPoint(3, 5, 1) then InitRedPoint(3, 6, 1) gives node 3 with parent 1 and
        /// children 5 and 6. Neither the child node nor the entry in the parent's child list is
        /// created here; those need their own calls.
        /// </summary>
        public void InitRedPoint(int id, int nodeId, int lastNode)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(id, out redPoint);
            if (redPoint != null)
            {
                if (nodeId > 0)
                {
                    if (!redPoint.NodeIdList.Contains(nodeId))
                    {
                        redPoint.NodeIdList.Add(nodeId);
                    }
                }
            }
            else
            {
                var r = new RedPoint()
                        {
                                LastId = lastNode,
                                SelfId = id,
                                IsShow = false,
                                NodeIdList = new List<int>()
                        };
                if (nodeId > 0)
                {
                    r.NodeIdList.Add(nodeId);
                }

                RedPointsDictionary.Add(id, r);
            }
        }

        /// <summary>
        /// Resets every flag to false but keeps all nodes and links, so InitRedPoint does not have
        /// to run again.
        /// </summary>
        public void Clear()
        {
            foreach (var kv in RedPointsDictionary)
            {
                kv.Value.IsShow = false;
            }
        }

        /// <summary>
        /// A LastId of zero or less marks a root, since both upward walks stop there.
        /// </summary>
        class RedPoint
        {
            public int LastId;
            public int SelfId;
            public bool IsShow;

            public List<int> NodeIdList;
        }

        //递归传红点
        private void SetRedPointShow(int selfId)
        {
            // Sets this node and every ancestor true without looking at siblings, since one shown
            // descendant is enough for a parent to show. A missing ancestor id logs an error and
            // ends the walk.
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(selfId, out redPoint);
            if (redPoint != null)
            {
                redPoint.IsShow = true;
                if (redPoint.LastId > 0)
                {
                    SetRedPointShow(redPoint.LastId);
                }
            }
            else
            {
                LogManager.LogError("找不到红点Id = " + selfId);
            }
        }

        //递归传红点
        private void SetRedPointFalse(int selfId)
        {
            // Recomputes this node and then its parent, up to the root; unlike the show walk, a
            // missing id ends the walk without logging.
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(selfId, out redPoint);
            if (redPoint != null)
            {
                // A node without children keeps its own flag here, because GetRedPointStateById
                // returns IsShow for such a node.
                redPoint.IsShow = GetRedPointStateById(redPoint.SelfId);
                if (redPoint.LastId > 0)
                {
                    SetRedPointFalse(redPoint.LastId);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any leaf below id is shown, or the node's own flag when it has
        /// no children; unknown ids count as false. The stored flags of inner nodes are not
        /// consulted on the way down.
        /// </summary>
        private bool GetRedPointStateById(int id)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(id, out redPoint);
            if (redPoint != null)
            {
                if (redPoint.NodeIdList.Count > 0)
                {
                    for (int i = 0; i < redPoint.NodeIdList.Count; i++)
                    {
                        var s = GetRedPointStateById(redPoint.NodeIdList[i]);
                        if (s)
                            return true;
                    }

                    return false;
                }
                else
                {
                    return redPoint.IsShow;
                }
            }

            return false;
        }

        public bool GetShowOrHideRedPointByRedId(RedPointNameDefine.RedPointNameType selfId)
        {
            return GetShowOrHideRedPointByRedId((int) selfId);
        }

        /// <summary>
        /// Returns the stored flag as the last propagation left it; it does not recompute from
        /// children.
        /// </summary>
        public bool GetShowOrHideRedPointByRedId(int selfId)
        {
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(selfId, out redPoint);
            if (redPoint == null)
            {
                LogManager.LogError("找不到红点Id = " + selfId);
                return false;
            }

            return redPoint.IsShow;
        }

        /// <summary>
        /// 已从底层检查过lastid 用于回调时检查
        /// </summary>
        public void CheckRedPointIsTrueId(int selfId)
        {
            // Logs each node in the subtree whose flag is true, visiting children even beneath a
            // node that is false.
            RedPoint redPoint;
            RedPointsDictionary.TryGetValue(selfId, out redPoint);
            if (redPoint == null)
            {
                LogManager.LogError("找不到红点Id = " + selfId);
                return;
            }

            if (redPoint.IsShow)
            {
                LogManager.LogError("显示true的Id = " + selfId);
            }

            for (int i = 0; i < redPoint.NodeIdList.Count; i++)
            {
                CheckRedPointIsTrueId(redPoint.NodeIdList[i]);
            }
        }
    }
}

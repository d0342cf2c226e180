/*
 * Base class for objects with a GUID fixed at construction; its empty virtual Tick, FixedTick and
 * Destroy hooks are for subclasses, and an owner can set and read IsNeedDestroy. ToString prints
 * the runtime type name followed by the GUID in brackets.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 带GUID的对象基类，由ObjectManager统一Tick与销毁
    /// </summary>
    public class GuidObject : IObject
    {
        public ulong Guid { get; private set; }

        public bool IsNeedDestroy { get; set; }

        public GuidObject(ulong guid)
        {
            Guid = guid;
        }

        public virtual void Tick(float deltaTimeInSecond)
        {
        }

        public virtual void FixedTick(float deltaTimeInSecond)
        {
        }

        public virtual void Destroy()
        {
        }

        public override string ToString()
        {
            return StringUtils.LinkText(GetType().Name, "[", Guid, "]");
        }
    }
}

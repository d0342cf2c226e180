// Stand-in for InjectFix (IFix, IFix.Core): the attributes and the generated patch lookup; no patch is ever loaded.
using System;

namespace IFix.Core
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public class IDTagAttribute : Attribute
    {
        public int ID;

        public IDTagAttribute(int id) { ID = id; }
    }
}

namespace IFix
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public class PatchAttribute : Attribute { }

    /// <summary>The lookup the patched methods call first: nothing is patched, so each runs its own body.</summary>
    public static class WrappersManagerImpl
    {
        public static bool IsPatched(int id) { return false; }

        public static ILFixDynamicMethodWrapper GetPatch(int id)
        {
            throw new InvalidOperationException("IFix: no patch is loaded (method id " + id + ")");
        }
    }

    /// <summary>The call shapes of the patch wrappers the code names (reached only through a loaded patch).</summary>
    public class ILFixDynamicMethodWrapper
    {
        private ILFixDynamicMethodWrapper() { }

        public void __Gen_Wrap_0(object P0, object P1) { throw new NotSupportedException(); }
        public void __Gen_Wrap_1(object P0) { throw new NotSupportedException(); }
        public void __Gen_Wrap_2(object P0, object P1, object P2) { throw new NotSupportedException(); }
        public string __Gen_Wrap_8(object P0) { throw new NotSupportedException(); }
        public void __Gen_Wrap_34(object P0, object P1) { throw new NotSupportedException(); }
        public string __Gen_Wrap_78() { throw new NotSupportedException(); }
        public object __Gen_Wrap_123(object P0) { throw new NotSupportedException(); }
        public object __Gen_Wrap_136(object P0, object P1, object P2) { throw new NotSupportedException(); }
        public long __Gen_Wrap_327() { throw new NotSupportedException(); }
        public float __Gen_Wrap_328<T>(ref T P0) { throw new NotSupportedException(); }
        public void __Gen_Wrap_329<T>(ref T P0) { throw new NotSupportedException(); }
    }
}

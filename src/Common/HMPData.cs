/*
 * Pairs a current amount and a maximum amount as 64-bit integers and turns them into a display
 * fraction; Clear resets both to zero.
 */
namespace com.bribevex.Common
{
    public struct HMPData
    {
        public long Value;

        public long MaxValue;

        /// <summary>
        /// 获取前端显示的百分比数值
        /// </summary>
        public float GetPercent()
        {
            // When IFix reports this method as patched, the patch computes the result and the code
            // below is skipped.
            if (IFix.WrappersManagerImpl.IsPatched(2841))
            {
                return IFix.WrappersManagerImpl.GetPatch(2841).__Gen_Wrap_328(ref this);
            }
            // If either value is zero or below, the result is 0, so a cleared struct never divides
            // by zero.
            if (MaxValue <= 0 || Value <= 0)
                return 0;
            // Casting to float first avoids integer division: 30 of 120 gives 0.25. The result
            // isn't clamped, so 150 of 100 gives 1.5.
            return (float) Value / MaxValue;
        }

        public void Clear()
        {
            if (IFix.WrappersManagerImpl.IsPatched(2842))
            {
                IFix.WrappersManagerImpl.GetPatch(2842).__Gen_Wrap_329(ref this);
                return;
            }
            Value = 0;
            MaxValue = 0;
        }
    }
}

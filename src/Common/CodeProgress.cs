/*
 * Adapts a ProgressDelegate to SevenZip's ICodeProgress, passing each SetProgress pair of sizes
 * straight through, so the delegate must not be null.
 */
using SevenZip;

namespace com.bribevex.Common
{
    public class CodeProgress : ICodeProgress
    {
        public readonly ProgressDelegate ProgressDelegate;

        public CodeProgress(ProgressDelegate del)
        {
            this.ProgressDelegate = del;
        }

        public void SetProgress(long inSize, long outSize)
        {
            ProgressDelegate(inSize, outSize);
        }
    }
}

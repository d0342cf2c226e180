/*
 * Exposes a current value and a previous one. The interface is covariant in T.
 */
namespace com.bribevex.Common
{
    public interface IPreOrdered<out T>
    {
        T Current { get; }
        T Pre { get; }
    }
}

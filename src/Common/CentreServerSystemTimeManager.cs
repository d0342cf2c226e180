/*
 * Central-server clock; adds nothing to the SystemTimeManager base class.
 */
namespace com.bribevex.Common
{
    public class CentreServerSystemTimeManager : SystemTimeManager
    {
    }
}

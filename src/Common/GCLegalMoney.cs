/*
 * NewerRedCoinGCBase subclass that adds a single long amount, legalMoney.
 */
namespace com.bribevex.Common
{
    public class GCLegalMoney : NewerRedCoinGCBase
    {
        public long legalMoney;
    }
}

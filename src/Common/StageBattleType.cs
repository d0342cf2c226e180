/*
 * Names the two battle kinds a stage can use, Pve and Pvp.
 */
namespace com.bribevex.Common
{
    public enum StageBattleType
    {
        Pve,
        Pvp
    }
}

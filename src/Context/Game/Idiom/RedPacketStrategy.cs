/*
 * Two red packet strategies: NewRedCoin has the value 0 and RedPacket150Yuan has 1.
 */
namespace com.bribevex.Context.Game.Idiom
{
    public enum RedPacketStrategy
    {
        NewRedCoin,
        RedPacket150Yuan,
    }
}

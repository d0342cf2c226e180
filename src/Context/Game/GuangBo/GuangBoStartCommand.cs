/*
 * The start command GuangBoContext maps for GuangBoStartSignal; its Execute does nothing.
 */
namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}

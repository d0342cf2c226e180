/*
 * Command bound to the show-relogin-message-box signal, with the base login injections.
 */
namespace com.bribevex.Context.Game.Login
{
  public class ShowReloginMessageBoxCommand : LoginBaseCommand
  {
    public override void Execute()
    {
    }
  }
}

/*
 * Login command that relies only on the model, signal manager and service from its base.
 */
namespace com.bribevex.Context.Game.Login
{
  public class LoginRefreshChooseServerCommand : LoginBaseCommand
  {
    public override void Execute()
    {
    }
  }
}

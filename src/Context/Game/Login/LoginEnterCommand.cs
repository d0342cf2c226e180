/*
 * Command for the login-enter signal, given an injected flag named isDefault.
 */
namespace com.bribevex.Context.Game.Login
{
  public class LoginEnterCommand : LoginBaseCommand
  {
    [Inject]
    public bool isDefault { get; set; }

    public override void Execute()
    {
    }
  }
}

/*
 * Base for login commands: every subclass gets the login model, the login signal manager and the
 * service through injection.
 */
namespace com.bribevex.Context.Game.Login
{
  public abstract class LoginBaseCommand : CommandBase
  {
    [Inject]
    public LoginModel Model { get; set; }

    [Inject]
    public LoginSignalManager SignalManager { get; set; }

    [Inject]
    public IGSService Service { get; set; }
  }
}

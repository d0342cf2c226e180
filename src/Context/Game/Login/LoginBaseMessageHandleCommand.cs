/*
 * Login command base that also receives an injected message content object to handle.
 */
namespace com.bribevex.Context.Game.Login
{
  public abstract class LoginBaseMessageHandleCommand : LoginBaseCommand, IMessageHandleCommand
  {
    [Inject]
    public object MessageContent { get; set; }
  }
}

/*
 * Wires the login context. The generic mapping registers the login signal manager and model
 * singletons together with the start command. Each command signal on the signal manager is then
 * bound to its command class, and the login UI view is paired with its mediator.
 */
using com.bribevex.Common;
using com.bribevex.DataSystem;

namespace com.bribevex.Context.Game.Login
{
  public class LoginContext : SignalMVCSContext<LoginStartSignal>
  {
    public LoginContext(UnityEngine.MonoBehaviour view)
      : base(view)
    {
    }

    protected override void MapBindings()
    {
      this.MapBindings<LoginSignalManager, LoginModel, LoginStartCommand>(Singleton<LoginSignalManager>.Instance, Singleton<LoginModel>.Instance);
      // These bindings use the same singleton signal manager given to the generic mapping. A
      // dispatch made through the singleton, as the quit command does with the relogin signal,
      // reaches these bindings.
      this.CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.CreateHumanSignal).To<CreateHumanCommand>();
      this.CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.LoginEnterSignal).To<LoginEnterCommand>();
      this.CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.ShowReloginMessageBoxSignal).To<ShowReloginMessageBoxCommand>();
      this.CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.ReloginSignal).To<ReloginCommand>();
      this.CommandBinder.Bind(Singleton<LoginSignalManager>.Instance.CommandSignalManager.LoginQuitGameSignal).To<LoginQuitGameCommand>();
      this.BindUIView<LoginUIView, LoginUIMediator>();
    }
  }
}

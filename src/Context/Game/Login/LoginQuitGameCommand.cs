/*
 * Quitting sets the relogin flag to true before dispatching the relogin signal, so the relogin
 * command sees it set, then logs out through the channel SDK manager.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Login
{
  public class LoginQuitGameCommand : LoginBaseCommand
  {
    public override void Execute()
    {
      ReloginCommand.IsCanUse = true;
      Singleton<LoginSignalManager>.Instance.CommandSignalManager.ReloginSignal.Dispatch();
      AllSDKManager.Logout();
    }
  }
}

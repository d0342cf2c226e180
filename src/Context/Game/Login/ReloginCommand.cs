/*
 * Relogin command holding a shared static flag that the quit command sets to true before
 * dispatching.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Login
{
  public class ReloginCommand : LoginBaseCommand
  {
    public static bool IsCanUse = true;

    public override void Execute()
    {
    }
  }
}

/*
 * Command registered through the login context's generic mapping, derived from CommandBase rather
 * than the login base.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.bribevex.Context.Game.Login
{
  public class LoginStartCommand : CommandBase
  {
    public override void Execute()
    {
    }
  }
}

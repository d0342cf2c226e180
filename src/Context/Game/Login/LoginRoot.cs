/*
 * Scene root that creates its login context in Awake, passing itself as the view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.bribevex.Context.Game.Login
{
  public class LoginRoot : ContextRoot<LoginRoot, LoginContext>
  {
    private void Awake()
    {
      this.Context = new LoginContext((MonoBehaviour) this);
    }
  }
}

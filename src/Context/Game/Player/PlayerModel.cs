using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// Singleton model for the Player context. Every lifecycle hook (init, clear, load, the login
    /// stages, hall entry and tick) has an empty body, so the model keeps no state.
    /// </summary>
    public class PlayerModel : Singleton<PlayerModel>, IModelSingleton
    {
        public void Init()
        {
        }

        public void Clear()
        {
        }

        public void OnLoadData()
        {
        }

        public void OnHumanLoginBefore()
        {
        }

        public void OnHumanLogin()
        {
        }

        public void OnHumanLoginAfter()
        {
        }

        public void AfterEnterHallScene()
        {
        }

        public void Tick(float deltaTimeInSecond)
        {
        }
    }
}

/*
 * Unity object that, on Awake, sets itself as the shared instance, builds the UIContext around
 * itself and is kept alive across scene loads.
 */
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class UIRoot : ContextRoot<UIRoot, UIContext>
    {
        private void Awake()
        {
            s_Instance = this;
            Context = new UIContext(this);
            DontDestroyOnLoad(this);
        }
    }
}

/*
 * Opens the dynamic effect under Parent and, once it plays, writes the injected Content into the
 * first Text found on the effect's view.
 */
using com.bribevex.SDK.PrefabCache.Components;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class QiPaoCommand : Context.UI.UIBaseCommand
    {
        [Inject] public string Content { get; set; }

        [Inject] public Transform Parent { get; set; }

        public override void Execute()
        {
            ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.QiPao, Parent).Play(viewGameObject =>
            {
                // A null view, or a view without any Text, ends the callback without changes.
                if (null == viewGameObject)
                {
                    return;
                }
                // GetComponentInChildren checks the object itself before its children and skips
                // inactive components.
                Text text = viewGameObject.GetComponentInChildren<Text>();
                if (null == text)
                {
                    return;
                }
                text.text = Content;
            });
        }
    }
}

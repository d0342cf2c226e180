/*
 * Base view that receives the context's root GameObject by injection, for views placed inside a
 * strange context.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.EventSystems;

namespace com.bribevex.Context
{
    public abstract class ViewBase : View, IContextInjectInterface
    {
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }
    }
}

/*
 * Generic base for a module root view that exposes a static instance and that instance's strange
 * context cast to the concrete context type. It also declares a tick signal carrying a float.
 */
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using com.bribevex.Common;

namespace com.bribevex.Context
{
	public class ContextRoot<TRoot, TContext> : ContextView 
        where TRoot : ContextRoot<TRoot, TContext>
        where TContext : MVCSContext
	{
        protected static TRoot s_Instance;
        public static TRoot Instance { get { return s_Instance; } }

		public TContext CrossContext
		{
            // Fails while s_Instance is unset, and yields null when the context is not a TContext.
            get { return ((ContextView)s_Instance).context as TContext;}
		}
    }

    public class TickSignal : Signal<float> { }
}

/*
 * A scene component whose Awake creates the ActivityContext with itself as the context's view.
 */
using com.bribevex.Context;

namespace com.bribevex.Context.Game.Activity
{
    public class ActivityRoot : ContextRoot<ActivityRoot, ActivityContext>
    {
        // Use this for initialization
        private void Awake()
        {
            this.Context = new ActivityContext(this);
        }
    }
}

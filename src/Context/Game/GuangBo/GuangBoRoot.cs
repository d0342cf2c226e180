/*
 * Unity component whose Awake creates the GuangBoContext, passing itself as the context's view.
 */
namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoRoot : ContextRoot<GuangBoRoot, GuangBoContext>
    {
        private void Awake()
        {
            Context = new GuangBoContext(this);
        }
    }
}

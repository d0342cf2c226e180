/*
 * Shared base for idiom UI mediators that gives each one the injected idiom model and signal
 * manager.
 */
namespace com.bribevex.Context.Game.Idiom
{
	public abstract class IdiomBaseUIMediator : UIMediator
	{
		[Inject]
		public IdiomModel Model
		{
			get;
			set;
		}

		[Inject]
		public IdiomSignalManager SignalManager
		{
			get;
			set;
		}
	}
}

/*
 * Abstract base for idiom UI views that receives the idiom model and signal manager by injection.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
	public abstract class IdiomBaseUIView : UIView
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

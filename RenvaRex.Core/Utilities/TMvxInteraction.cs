using MvvmCross.ViewModels;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// An interaction without a request that its owner raises; the view subscribed to Requested
	/// handles it.
	/// </summary>
	public class TMvxInteraction : MvxInteraction, ITMvxInteraction
	{
	}
}

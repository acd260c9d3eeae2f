using MvvmCross.ViewModels;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// An interaction carrying a request that its owner raises; the view subscribed to Requested
	/// handles it.
	/// </summary>
	public class TMvxInteraction<T> : MvxInteraction<T>, ITMvxInteraction<T>
	{
	}
}

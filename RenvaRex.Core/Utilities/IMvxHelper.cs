/*
 * Creates interactions, typed with a request T or untyped, that callers can raise.
 */
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.Utilities
{
	public interface IMvxHelper
	{
		ITMvxInteraction<T> CreateInteraction<T>();

		ITMvxInteraction CreateInteraction();
	}
}

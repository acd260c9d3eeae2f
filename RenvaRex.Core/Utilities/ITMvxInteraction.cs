/*
 * Extends the untyped and typed MvvmCross interactions with a Raise method.
 */
using MvvmCross.ViewModels;

namespace RenvaRex.Core.Utilities
{
	public interface ITMvxInteraction : IMvxInteraction
	{
		void Raise();
	}

	public interface ITMvxInteraction<T> : IMvxInteraction<T>
	{
		void Raise(T request);
	}
}

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Creates the interactions view models expose to their views.
	/// </summary>
	public class MvxHelper : IMvxHelper
	{
		public ITMvxInteraction<T> CreateInteraction<T>() => new TMvxInteraction<T>();

		public ITMvxInteraction CreateInteraction() => new TMvxInteraction();
	}
}

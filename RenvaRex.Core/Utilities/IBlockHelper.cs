using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities.Location;
using RenvaRex.Core.ViewModels.Home;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Toggles a block on a user; isBlocked gives the current state, so it is flipped.
	/// </summary>
	public interface IBlockHelper
	{
		/// <summary>
		/// Returns the block state after the call: flipped when the toggle went through, unchanged
		/// otherwise.
		/// </summary>
		Task<bool> TryToggleBlockAsync(string userId, bool isBlocked);
	}
}

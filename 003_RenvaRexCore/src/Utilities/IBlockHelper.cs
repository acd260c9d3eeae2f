using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Profile.Preferences;
using RenvaRex.Core.Services.WebApi.Accounts;
using RenvaRex.Core.Utilities.Location;
using RenvaRex.Core.Utilities.Reporting;
using RenvaRex.Core.ViewModels.Accounts;
using RenvaRex.Core.ViewModels.Feedback;
using RenvaRex.Core.ViewModels.Feed.Native.Feeds;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Settings;
using RenvaRex.Core.ViewModels.Tournaments;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Toggles a block on a user; isBlocked gives the current state, so it is flipped.
	/// </summary>
	public interface IBlockHelper
	{
		/// <summary>
		/// Returns whether the toggle went through.
		/// </summary>
		Task<bool> TryToggleBlockAsync(string userId, bool isBlocked);
	}
}

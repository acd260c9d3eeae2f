using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Feed;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Follows or unfollows an entity; the current state is passed in and then flipped.
	/// </summary>
	public interface IFollowHelper
	{
		Task<bool> ToggleFollowAsync(string id, EntityType entityType, bool isAlreadyFollowing);

		Task<bool> ToggleFollowAsync(FAListDataItem item, EntityType entityType, bool wasFollowing, string entityId = null);

		/// <summary>
		/// Shows a message for the new follow state, naming the entity.
		/// </summary>
		void ShowFollowMessage(bool isFollowing, string entityName);
	}
}

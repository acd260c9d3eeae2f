using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.ViewModels.FAList;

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
		/// Follows an entity that the caller knows is not followed yet.
		/// </summary>
		Task<bool> ToggleFollowAsync(string id, EntityType entityType);

		/// <summary>
		/// Flips the follow state of a row's entity; the current state is read from the row's action button.
		/// </summary>
		Task<bool> ToggleFollowAsync(FAListDataItem item, EntityType entityType);

		/// <summary>
		/// Shows a message for the new follow state, naming the entity.
		/// </summary>
		void ShowFollowMessage(bool isFollowing, string entityName);
	}
}

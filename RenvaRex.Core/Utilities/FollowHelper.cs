/*
 * Sends every follow change through one private path. Each public overload works out an id, the
 * current state and a display name, then ToggleAsync picks the service by entity type, sends the
 * request and, only after it succeeds, publishes the new state and shows the confirmation. The
 * list-item overloads use the item's Action.IsActionExecuted flag as that row's follow state, both
 * to read it and to update it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Follows and unfollows anglers, bodies of water, fish species and pages through their
	/// services. The current state is what the caller passes in; on success the state flips, the
	/// follow change is published for other screens and a short message confirms it. A failure is
	/// logged and shown, and leaves the state as it was.
	/// </summary>
	public class FollowHelper : IFollowHelper
	{
		private readonly IAnglersService _anglersService;
		private readonly IBodyOfWaterServiceNew _bodyOfWaterService;
		private readonly IFishSpeciesServiceNew _fishSpeciesService;
		private readonly IFAPagesService _faPagesService;
		private readonly IFAMvxMessenger _messenger;
		private readonly IUserInteraction _userInteraction;
		private readonly ILog _log;

		public FollowHelper(IAnglersService anglersService, IBodyOfWaterServiceNew bodyOfWaterService, IFishSpeciesServiceNew fishSpeciesService,
			IFAPagesService faPagesService, IFAMvxMessenger messenger, IUserInteraction userInteraction, ILog log)
		{
			_anglersService = anglersService;
			_bodyOfWaterService = bodyOfWaterService;
			_fishSpeciesService = fishSpeciesService;
			_faPagesService = faPagesService;
			_messenger = messenger;
			_userInteraction = userInteraction;
			_log = log;
		}

		/// <summary>
		/// The caller's state is passed through unchanged; no name is given, so the confirmation
		/// uses the generic text.
		/// </summary>
		public Task<bool> ToggleFollowAsync(string id, EntityType entityType, bool isAlreadyFollowing) =>
			ToggleAsync(id, entityType, isAlreadyFollowing, null);

		public async Task<bool> ToggleFollowAsync(FAListDataItem item, EntityType entityType, bool wasFollowing, string entityId = null)
		{
			// An explicit entityId takes precedence over the item's Id, and the item's CleanTitle
			// names the entity in the confirmation.
			var worked = await ToggleAsync(entityId ?? item?.Id, entityType, wasFollowing, item?.CleanTitle);
			// The row flag changes only on success, so a failed request leaves the row showing its
			// old state.
			if (worked && item?.Action != null)
				item.Action.IsActionExecuted = !wasFollowing;

			return worked;
		}

		/// <summary>
		/// The state is always taken as not following, so this overload can only follow.
		/// </summary>
		public Task<bool> ToggleFollowAsync(string id, EntityType entityType) =>
			ToggleAsync(id, entityType, false, null);

		/// <summary>
		/// A null item or action counts as not following; a null item then has no id and ends at
		/// the empty-id check.
		/// </summary>
		public Task<bool> ToggleFollowAsync(FAListDataItem item, EntityType entityType) =>
			ToggleFollowAsync(item, entityType, item?.Action?.IsActionExecuted ?? false);

		public void ShowFollowMessage(bool isFollowing, string entityName)
		{
			// With a name the text is formatted with it, e.g. the following text with "X"; an
			// empty name falls back to plain Followed or Unfollowed.
			var message = string.IsNullOrEmpty(entityName)
				? (isFollowing ? Strings.Followed : Strings.Unfollowed)
				: string.Format(isFollowing ? Strings.YouAreNowFollowingX : Strings.YouNoLongerFollowX, entityName);
			_userInteraction.LowPriorityAlert(message);
		}

		private async Task<bool> ToggleAsync(string id, EntityType entityType, bool isFollowing, string entityName)
		{
			// A missing id returns false without any alert, request or message.
			if (string.IsNullOrEmpty(id))
				return false;

			try
			{
				await SendAsync(id, entityType, isFollowing, CancellationToken.None);
			}
			catch (NoNetworkConnectionException)
			{
				// A lost connection gets its own alert and is not logged.
				_userInteraction.LowPriorityAlert(Strings.NoNetworkMessage);
				return false;
			}
			catch (Exception ex)
			{
				// Any other failure, including the NotSupportedException for a type that cannot be
				// followed, is logged and shown as a general error.
				_log.Exception(ex);
				_userInteraction.LowPriorityAlert(Strings.GeneralAppErrorMessage);
				return false;
			}

			// The published value is the new state: a caller passing true (following) publishes
			// false.
			var nowFollowing = !isFollowing;
			_messenger.Publish(new EntityFollowChangeMessage(this, id, nowFollowing));
			ShowFollowMessage(nowFollowing, entityName);
			return true;
		}

		/// <summary>
		/// Each service takes the current state: true unfollows, false follows.
		/// </summary>
		private Task SendAsync(string id, EntityType entityType, bool isFollowing, CancellationToken cancellationToken)
		{
			switch (entityType)
			{
				case EntityType.User:
					return _anglersService.ToggleFollowAsync(id, isFollowing, cancellationToken);
				case EntityType.BodyOfWater:
					return _bodyOfWaterService.ToggleFollowAsync(id, isFollowing, cancellationToken);
				case EntityType.FishSpecies:
					return _fishSpeciesService.ToggleFollowAsync(id, isFollowing, cancellationToken);
				case EntityType.Page:
					return _faPagesService.ToggleFollowAsync(id, isFollowing, cancellationToken);
				default:
					throw new NotSupportedException($"{entityType} cannot be followed");
			}
		}
	}
}

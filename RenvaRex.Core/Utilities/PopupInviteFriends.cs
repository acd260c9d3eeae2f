using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.SessionManagement;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Asks the user to invite friends once at least four sessions went by since the last invite
	/// or the last time it asked. The session of the last invite is kept in storage.
	/// </summary>
	public class PopupInviteFriends : IPopupInviteFriends
	{
		public const int SessionsWithoutInviting = 4;

		private const string LastInviteSessionKey = "PopupInviteFriends.LastInviteSession";

		private readonly ISessionTracker _sessionTracker;
		private readonly IStorage _storage;
		private readonly IUserInteraction _userInteraction;
		private readonly ILog _log;
		private int _lastInviteSession;

		public PopupInviteFriends(ISessionTracker sessionTracker, IStorage storage, IUserInteraction userInteraction, ILog log)
		{
			_sessionTracker = sessionTracker;
			_storage = storage;
			_userInteraction = userInteraction;
			_log = log;
			_ = LoadAsync();
		}

		/// <summary>
		/// Run when the user accepts the popup; set by the screen that offers inviting.
		/// </summary>
		public IMvxAsyncCommand InviteFriendsCommand { get; set; }

		public bool AreConditionsMet() => _sessionTracker.SessionCount - _lastInviteSession >= SessionsWithoutInviting;

		public async Task ShowAsync()
		{
			if (!AreConditionsMet())
				return;

			// Asking counts like an invite, so a declined popup waits another four sessions.
			Remember(_sessionTracker.SessionCount);

			var accepted = await _userInteraction.ShowConfirmCancelAsync(Strings.InviteYourFishingBuddiesToJoinYouOnRenvaRex, Strings.InviteFriends, Strings.NotNow);
			if (accepted && InviteFriendsCommand != null)
				await InviteFriendsCommand.ExecuteAsync();
		}

		public void ProcessUserInvitedFriend() => Remember(_sessionTracker.SessionCount);

		private void Remember(int session)
		{
			_lastInviteSession = session;
			_storage.InsertObjectAsync(LastInviteSessionKey, session)
				.ContinueWith(t => _log.Exception(t.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
		}

		private async Task LoadAsync()
		{
			try
			{
				var stored = await _storage.GetObjectAsync<int?>(LastInviteSessionKey);
				if (stored.HasValue && stored.Value > _lastInviteSession)
					_lastInviteSession = stored.Value;
			}
			catch (Exception ex)
			{
				_log.Exception(ex);
			}
		}
	}
}

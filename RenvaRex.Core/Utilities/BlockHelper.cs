using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Blocks or unblocks an angler. Blocking asks for confirmation first; declining, a missing
	/// network or a failed request keep the current state.
	/// </summary>
	public class BlockHelper : IBlockHelper
	{
		private readonly IAnglersService _anglersService;
		private readonly IUserInteraction _userInteraction;
		private readonly ILog _log;

		public BlockHelper(IAnglersService anglersService, IUserInteraction userInteraction, ILog log)
		{
			_anglersService = anglersService;
			_userInteraction = userInteraction;
			_log = log;
		}

		/// <summary>
		/// Returns the state after the call: flipped on success, unchanged when the id is empty,
		/// the user declines or the request fails.
		/// </summary>
		public async Task<bool> TryToggleBlockAsync(string userId, bool isBlocked)
		{
			if (string.IsNullOrEmpty(userId))
				return isBlocked;

			// Only blocking asks for confirmation; unblocking goes straight to the server.
			if (!isBlocked && !await _userInteraction.ShowConfirmCancelAsync(Strings.AreYouSureYouWantToBlockThisAngler, Strings.BlockAngler, Strings.Cancel))
				return isBlocked;

			try
			{
				if (isBlocked)
					await _anglersService.UnblockUser(userId, CancellationToken.None);
				else
					await _anglersService.BlockUser(userId, CancellationToken.None);
			}
			catch (NoNetworkConnectionException)
			{
				_userInteraction.LowPriorityAlert(Strings.NoNetworkMessage);
				return isBlocked;
			}
			catch (Exception ex)
			{
				_log.Exception(ex);
				_userInteraction.LowPriorityAlert(Strings.ThereWasAnUnexpectedProblemTryingToBlockThisAngler);
				return isBlocked;
			}

			_userInteraction.LowPriorityAlert(isBlocked ? Strings.AnglerUnblocked : Strings.AnglerBlocked);
			return !isBlocked;
		}
	}
}

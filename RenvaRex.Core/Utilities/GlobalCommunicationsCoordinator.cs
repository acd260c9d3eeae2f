using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Runs app-wide communications one at a time, in the order they arrive, so two popups never
	/// show together. A communication that honors the one-per-session rule is skipped once any
	/// communication was shown in the session (a new session clears that mark).
	/// </summary>
	public class GlobalCommunicationsCoordinator : IGlobalCommunicationsCoordinator
	{
		private readonly IPreferences _preferences;
		private readonly ILog _log;
		private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

		public GlobalCommunicationsCoordinator(IPreferences preferences, ILog log)
		{
			_preferences = preferences;
			_log = log;
		}

		/// <summary>
		/// Called at app start: nothing was shown yet in this run.
		/// </summary>
		public void Initialize()
		{
			_preferences.HasShownAnyGlobalCommunicationInThisSession = false;
		}

		public Task ExecuteGlobalCommunication(Func<Task<bool>> func, bool shouldHonorOneCommunicationPerSession = true, bool shouldEncapsulateExceptions = false, string name = "")
		{
			return ExecuteGlobalCommunication(new GlobalCommunication
			{
				Name = name,
				Action = func,
				ShouldHonorOneCommunicationPerSession = shouldHonorOneCommunicationPerSession,
				ShouldEncapsulateExceptions = shouldEncapsulateExceptions
			});
		}

		public async Task ExecuteGlobalCommunication(GlobalCommunication globalCommunication)
		{
			if (globalCommunication?.Action == null)
				return;

			await _semaphore.WaitAsync();
			try
			{
				if (globalCommunication.ShouldHonorOneCommunicationPerSession && _preferences.HasShownAnyGlobalCommunicationInThisSession)
				{
					_log.Debug($"Global communication {globalCommunication.Name} skipped: another one was shown in this session");
					return;
				}

				var wasShown = await globalCommunication.Action();
				if (wasShown)
					_preferences.HasShownAnyGlobalCommunicationInThisSession = true;
			}
			catch (Exception ex) when (globalCommunication.ShouldEncapsulateExceptions)
			{
				_log.Exception(ex, new System.Collections.Generic.Dictionary<string, string> { { "communication", globalCommunication.Name } });
			}
			finally
			{
				_semaphore.Release();
			}
		}
	}
}

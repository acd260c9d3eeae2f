/*
 * Asks the user, in a dialog on the current top activity, whether to continue logging in with the
 * given account type, and turns the answer into a Task<bool>.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Droid.Utilities;
using MvvmCross.Platforms.Android;
using System.Threading.Tasks;

namespace RenvaRex.Droid.Services
{
	public class LoginInteractionService : ILoginInteractionService
	{
		IMvxAndroidCurrentTopActivity _currentActivityService;

		public LoginInteractionService(IMvxAndroidCurrentTopActivity currentActivityService)
		{
			_currentActivityService = currentActivityService;
		}

		public Task<bool> ContinueLoginWithAsync(RegisterType loginType)
		{
			TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

			// The first callback gives true and the second false. Whichever fires first decides
			// the result, and the task stays pending until one does.
			var dialog = DialogHelper.ShowSocialLoginContinue(_currentActivityService.Activity,
				loginType, () => { tcs.TrySetResult(true); }, () => { tcs.TrySetResult(false); });

			dialog.Show();

			return tcs.Task;
		}
	}
}

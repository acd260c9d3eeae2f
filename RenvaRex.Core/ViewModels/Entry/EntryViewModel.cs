using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Login;
using RenvaRex.Core.ViewModels.Registration;

namespace RenvaRex.Core.ViewModels.Entry
{
    /// <summary>
    /// The first screen of a signed-out user, shown in the style of the chosen fishing kind and
    /// opened in the requested mode. From here the user signs in, resets a forgotten password or
    /// starts registering.
    /// </summary>
    public class EntryViewModel : BaseViewModel, IMvxViewModel<EntryViewModel.Parameters>
    {
        public EntryViewModel(ICoreServices coreServices) : base(coreServices)
        {
            LoginCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<LoginViewModel>());
            ForgotPasswordCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<ForgotViewModel>());
            RegisterCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<RegistrationViewModel>());

            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Entry";
        }

        public FreStyle FreStyle { get; private set; }

        public Mode EntryMode { get; private set; }

        public IMvxAsyncCommand LoginCommand { get; }

        public IMvxAsyncCommand ForgotPasswordCommand { get; }

        public IMvxAsyncCommand RegisterCommand { get; }

        public void Prepare(Parameters parameter)
        {
            FreStyle = parameter?.FreStyle ?? default;
            EntryMode = parameter?.EntryMode ?? default;
        }

        public enum Mode
        {
            Login,
        }

        public class Parameters
        {
            public FreStyle FreStyle { get; set; }

            public Mode EntryMode { get; set; }
        }
    }
}

using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.MyProfile
{
    /// <summary>
    /// Page that allows the user to adjust video autoplay settings
    /// </summary>
    public class VideoAutoplaySettingsViewModel : BaseViewModel
    {
         /// <summary>
         /// Passes core services to the base; adds no state or commands.
         /// </summary>
         public VideoAutoplaySettingsViewModel(ICoreServices coreServices) : base(coreServices)
        {
        }
    }
}

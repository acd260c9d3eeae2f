/*
 * Declares a view model that adds nothing to BaseViewModel; its constructor only hands the core
 * services to the base.
 */
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Post
{
    public class PostShareCreateContainerViewModel : BaseViewModel
    {
        public PostShareCreateContainerViewModel(ICoreServices coreServices) : base(coreServices)
        {
        }
    }
}

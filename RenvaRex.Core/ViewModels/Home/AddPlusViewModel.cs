/*
 * Holds a view model whose only work is setting ViewName when it is built.
 */
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Home
{
    public class AddPlusViewModel : BaseViewModel
    {
        public AddPlusViewModel(
            ICoreServices coreServices) : base(coreServices) 
        {
            ViewName = "??";
        }
    }
}

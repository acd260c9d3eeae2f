/*
 * First step of creating a page: it starts a new page with a random GUID id and Owner membership
 * and passes it to the details screen when the user continues. The page is saved to the state
 * bundle as JSON under a fixed key and restored from it, so a recreated screen keeps the same page
 * data.
 */
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.ViewModels.FAPages
{
    public class FAPageCreateGetStartedViewModel : BaseViewModel
    {
        private const string BundleKey = "FAPageCreateGetStartedViewModelBundleKey";

        FAPage _faPage;

        public string MessageTitle { get; }
        public IMvxAsyncCommand GetStartedCommand { get; }

        public FAPageCreateGetStartedViewModel(ICoreServices coreServices, IBrandableCore brandableCore) :
            base(coreServices)
        {
            GetStartedCommand = new MvxAsyncCommand(GetStartedAsync);

            ViewName = Strings.RenvaRexPages_Title;

            // The page exists only locally here, identified by a client-generated GUID.
            _faPage = new FAPage()
            {
                Id = Guid.NewGuid().ToString(),
                Membership = MembershipState.Owner
            };
        }

        private async Task GetStartedAsync()
        {
            var parameter = new FAPageCreateDetailsViewModel.Parameters()
            {
                FAPage = _faPage
            };
            await NavigationService.Navigate<FAPageCreateDetailsViewModel, FAPageCreateDetailsViewModel.Parameters>(parameter);
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // The whole page is stored as JSON, so every field set on it so far survives a
            // restore.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_faPage);
        }

        /// <summary>
        /// Only the key written in SaveStateToBundle is restored; other keys are ignored.
        /// </summary>
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                _faPage = CoreServices.JsonService.DeserializeObject<FAPage>(serializedParameter);
            }
        }
    }
}

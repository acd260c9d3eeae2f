/*
 * Collects a brand name and optional website, sends them as a missing-brand report through the
 * retry wrapper, and on success shows a long low-priority alert and closes itself. Submit is
 * enabled only while the brand name has non-whitespace text.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.ViewModels.Brands
{
    public class BrandReportMissingViewModel : BaseViewModel
    {
        private readonly IBrandsService _brandsService;
        private readonly IRetryableService _retryableService;

        private string _brandName;
        private string _website;

        public string BrandName
        {
            get => _brandName;
            set
            {
                SetProperty(ref _brandName, value);
                // The submit command's can-execute depends on BrandName, so this change notice
                // lets the bound view re-check it after every edit; Website has no such notice
                // because it does not affect submitting.
                RaisePropertyChanged(() => SubmitCommand);
            }
        }
        
        public string Website
        {
            get => _website;
            set => SetProperty(ref _website, value);
        }

        public FAMvxAsyncCommand SubmitCommand { get; }

        public BrandReportMissingViewModel(ICoreServices coreServices,
            IBrandsService brandsService,
            IRetryableService retryableService) 
            : base(coreServices)
        {
            _brandsService = brandsService;
            _retryableService = retryableService;
            ViewName = Strings.Brands_ReportMissing;
            // Whitespace-only input such as "   " keeps the command disabled, as does null.
            SubmitCommand = new FAMvxAsyncCommand(SubmitAsync,
                () => !string.IsNullOrWhiteSpace(BrandName));
        }

        private async Task SubmitAsync()
        {
            try
            {
                // The report carries the signed-in user id from preferences along with the two
                // entered values; Website may still be null here.
                var model = AddMissingBrandModel.Create(BrandName, Website, Preferences.UserId);
                var result = await _retryableService.ExecuteApiAsync(() =>
                    _brandsService.ReportMissingAsync(model, AliveToken));
                // A false result leaves the screen open and shows nothing.
                if (result)
                {
                    await UserInteraction.LowPriorityAlertAsync(Strings.Brands_ReportMissingSuccess,
                        AlertLength.Long);
                    await NavigationService.Close(this);
                }
            }
            catch (ApiServiceException)
            {
            }
            catch (Exception e)
            {
                // API service exceptions are caught above without logging; any other exception is
                // logged here, and in both cases the screen stays open.
                Log.Exception(e);
            }
        }
    }
}

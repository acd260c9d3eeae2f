/*
 * Validates and saves a tackle gear setup through the gear service, with retry and protected
 * execution. On success it shows a confirmation and publishes a create or update message.
 * Listeners can then refresh. IsLoading tracks the API call for binding.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.Utilities.ViewModels;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils
{
    public class TackleGearSetupHelper : BaseNotifyPropertyChanged, ITackleGearSetupHelper
    {
        private readonly ITackleGearService _tackleGearService;
        private readonly IUserInteraction _userInteraction;
        private readonly IRetryableService _retryableService;
        private readonly IFAMvxMessenger _messenger;
        private readonly IProtectedExecuter _protectedExecuter;
        private bool _isLoading;

        public TackleGearSetupHelper(ITackleGearService tackleGearService, IUserInteraction userInteraction, IRetryableService retryableService, IFAMvxMessenger messenger, IProtectedExecuter protectedExecuter)
        {
            _tackleGearService = tackleGearService;
            _userInteraction = userInteraction;
            _retryableService = retryableService;
            _messenger = messenger;
            _protectedExecuter = protectedExecuter;
        }

        #region Properties

        public bool IsLoading { get => _isLoading; private set => SetProperty(ref _isLoading, value); }

        #endregion

        /// <summary>
        /// Returns false without an alert when the name is null or empty. It alerts and returns
        /// false when no products are selected, and returns false when the retried API call fails.
        /// It returns true after saving.
        /// </summary>
        public async Task<bool> AddEditGearSetup(Models.TackleGear.TackleGearSetup gearSetup, bool isEdition, CancellationToken cancellationToken)
        {
            return await _protectedExecuter.ExecuteProtected(async () =>
            {
                if (string.IsNullOrEmpty(gearSetup?.Name))
                    return false;
                if (!gearSetup.Products.Any())
                {
                    _userInteraction.LowPriorityAlert(Resources.Strings.YouHaveToSelectAtLeastOneGearForYourSetup);
                    return false;
                }

                // Set only once validation passes. The finallyAction resets it on every exit path,
                // including early returns.
                IsLoading = true;
                if (!await _retryableService.ExecuteApiAsync(async () => await _tackleGearService.CreateEditGearSetup(gearSetup, cancellationToken)))
                    return false;

                _userInteraction.LowPriorityAlert(isEdition ? Resources.Strings.TheGearSetupHasBeenUpdated : Resources.Strings.TheGearSetupHasBeenCreated);
                // Sends the setup that was saved, tagged Update when editing and Create otherwise.
                _messenger.Publish(new CUDEntityMessage<Models.TackleGear.TackleGearSetup>(this, gearSetup, isEdition ? CUDOperation.Update : CUDOperation.Create));

                return true;
            }, finallyAction: () => { IsLoading = false; return Task.CompletedTask; });
        }
    }
}

/*
 * Terminate form for a user. One required select row chooses a DeactivateReason, and the user
 * confirms with the AreYouSureTerminate text. Submit then sends the entity's Id and the reason to
 * the admin service.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Admin;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Admin.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Admin.Components
{
    public class TerminateAdminViewModelComponent : AdminViewModelComponent
    {
        protected override string ConfirmMessage => Strings.AreYouSureTerminate;
        public override string ViewName => Strings.TerminateAngler;

        public TerminateAdminViewModelComponent(IUserInteraction userInteraction, ICommonPickers commonPickers, IAdminService adminService, ILog log) : base(userInteraction, commonPickers, adminService, log)
        {
        }

        protected override void FillItems()
        {
            Items = new FAObservableCollection<IListItem>(new List<IListItem>
            {
                new AdminHeaderItemViewModel { Name = Strings.Terminate.ToUpper() },
                new AdminSelectItemViewModel(Strings.Reason, SelectOption)
            });
        }

        /// <summary>
        /// Opens the DeactivateReason picker only for the row whose Name matches the select at
        /// index 1. That row's current Value is passed as the default.
        /// </summary>
        protected async Task SelectOption(AdminSelectItemViewModel itemViewModel)
        {
            if (Items[1] is AdminSelectItemViewModel reasonViewModel)
            {
                if (itemViewModel.Name == reasonViewModel?.Name)
                {
                    await SelectOption<DeactivateReason>(itemViewModel, reasonViewModel.Value);
                }
            }
        }

        protected override string GetDescriptionFromErrorCode(string errorCode)
        {
            // Every API error code maps to the same termination message. The error dictionary
            // stays empty, so all of these errors are logged as well.
            return Strings.AnglerTerminationError;
        }

        protected override async Task SubmitImpl()
        {
            // Items[1] is the required reason row, so it has a Value by the time SubmitImpl runs.
            await _adminService.TerminateUser(_entity.Id, (DeactivateReason)(Items[1] as AdminSelectItemViewModel).Value.Value, _cancellationTokenSource.Token);
        }
    }
}

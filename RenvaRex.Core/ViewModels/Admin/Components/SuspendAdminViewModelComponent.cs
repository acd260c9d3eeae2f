/*
 * Suspend form for a user. Its select rows choose a SuspendDuration and a DeactivateReason, and
 * the user confirms with the AreYouSureSuspend text. The entity's Id and both choices are then
 * sent to the admin service. No error codes are mapped, so every failure shows the generic message
 * and is logged.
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
    public class SuspendAdminViewModelComponent : AdminViewModelComponent
    {
        protected override string ConfirmMessage => Strings.AreYouSureSuspend;
        public override string ViewName => Strings.SuspendAngler;

        public SuspendAdminViewModelComponent(IUserInteraction userInteraction, ICommonPickers commonPickers, IAdminService adminService, ILog log) : base(userInteraction, commonPickers, adminService, log)
        {
        }

        /// <summary>
        /// The layout is fixed by position: the duration select sits at index 1 and the reason
        /// select at index 3. SelectOption and SubmitImpl both read the rows by these indexes.
        /// </summary>
        protected override void FillItems()
        {
            Items = new FAObservableCollection<IListItem>(new List<IListItem>
            {
                new AdminHeaderItemViewModel { Name = Strings.Duration.ToUpper() },
                new AdminSelectItemViewModel(Strings.Duration, SelectOption),
                new AdminHeaderItemViewModel { Name = Strings.Reason.ToUpper() },
                new AdminSelectItemViewModel(Strings.Reason, SelectOption)
            });
        }

        /// <summary>
        /// Picks the enum by matching the tapped row's Name. A match with the Duration row opens a
        /// SuspendDuration picker and returns. Otherwise, a match with the Reason row opens a
        /// DeactivateReason picker.
        /// </summary>
        protected async Task SelectOption(AdminSelectItemViewModel itemViewModel)
        {
            if (Items[1] is AdminSelectItemViewModel durationViewModel)
            {
                if (itemViewModel.Name == durationViewModel?.Name)
                {
                    await SelectOption<SuspendDuration>(itemViewModel, durationViewModel.Value);
                    return;
                }
            }

            if (Items[3] is AdminSelectItemViewModel reasonViewModel)
            {
                if (itemViewModel.Name == reasonViewModel?.Name)
                {
                    await SelectOption<DeactivateReason>(itemViewModel, reasonViewModel.Value);
                }
            }
        }

        protected override string GetDescriptionFromErrorCode(string errorCode)
        {
            return Strings.GeneralAppErrorMessage;
        }

        protected override async Task SubmitImpl()
        {
            // The duration is passed as a plain int, while the reason is cast to DeactivateReason.
            // Both rows are required, so the check in Submit has already made sure they have
            // values.
            await _adminService.SuspendUser(_entity.Id, (Items[1] as AdminSelectItemViewModel).Value.Value, (DeactivateReason)(Items[3] as AdminSelectItemViewModel).Value.Value, _cancellationTokenSource.Token);
        }
    }
}

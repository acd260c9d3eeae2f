/*
 * Staff-pick form for a post. One select row chooses a StaffPickFeed value, and submit sends the
 * post's Id and that feed to the admin service with no confirmation step. Two known API error
 * codes map to their own messages, so those errors show specific text and are not logged.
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
    public class StaffPickAdminViewModelComponent : AdminViewModelComponent
    {
        public override string ViewName => Strings.StaffPick;

        public override bool ShouldConfirmBeforeSubmit => false;
        protected override string ConfirmMessage => Strings.AreYouSureStaffPick;

        public StaffPickAdminViewModelComponent(IUserInteraction userInteraction, ICommonPickers commonPickers, IAdminService adminService, ILog log) : base(userInteraction, commonPickers, adminService, log)
        {
            _errorDictionary.Add("P-002", Strings.PostAlreadyStaffPicked);
            _errorDictionary.Add("P-003", Strings.PostAlreadyStaffPickedInTheFuture);
        }

        protected override void FillItems()
        {
            Items = new FAObservableCollection<IListItem>(new List<IListItem>
            {
                new AdminHeaderItemViewModel { Name = Strings.Feed.ToUpper() },
                new AdminSelectItemViewModel(Strings.Feed, SelectOption)
            });
        }

        /// <summary>
        /// Responds only when the tapped row has the same Name as the select row at index 1. That
        /// row's current Value is passed to the picker as its default value.
        /// </summary>
        protected async Task SelectOption(AdminSelectItemViewModel itemViewModel)
        {
            if (Items[1] is AdminSelectItemViewModel reasonViewModel)
            {
                if (itemViewModel.Name == reasonViewModel?.Name)
                {
                    await SelectOption<StaffPickFeed>(itemViewModel, reasonViewModel.Value);
                }
            }
        }

        protected override string GetDescriptionFromErrorCode(string errorCode)
        {
            if (_errorDictionary.ContainsKey(errorCode))
            {
                return _errorDictionary[errorCode];
            }

            return Strings.GeneralAppErrorMessage;
        }

        protected override async Task SubmitImpl()
        {
            // Items[1] is the required Feed row. The check in Submit has already made sure it
            // holds a value before this runs.
            await _adminService.StaffPickPost(_entity.Id, (StaffPickFeed)(Items[1] as AdminSelectItemViewModel).Value.Value, _cancellationTokenSource.Token);
        }
    }
}

/*
 * Base class for admin operation forms. A subclass fills Items with header and select rows. Submit
 * checks those rows, may ask for confirmation, runs the subclass's SubmitImpl and reports the
 * outcome to the user. Errors become alerts instead of being thrown, and the subclass maps API
 * error codes to message text. ViewDestroy cancels the token that SubmitImpl receives, and
 * Initialize must run before Submit because Submit walks Items.
 */
using System.Collections.Generic;
using System.Threading;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Admin;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Admin.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Admin.Components
{
    public abstract class AdminViewModelComponent : MvxNotifyPropertyChanged, IAdminViewModelComponent
    {
        protected readonly IUserInteraction _userInteraction;
        protected readonly ICommonPickers _commonPickers;
        protected readonly IAdminService _adminService;
        protected readonly ILog _log;

        public abstract string ViewName { get; }

        protected FAObservableCollection<IListItem> _items;
        protected IId _entity;
        /// <summary>
        /// A new source is created on every Submit, so a token cancelled by an earlier ViewDestroy
        /// does not carry over. Subclasses read its Token inside SubmitImpl.
        /// </summary>
        protected CancellationTokenSource _cancellationTokenSource;
        protected bool _isLoading;

        protected abstract void FillItems();
        protected abstract string GetDescriptionFromErrorCode(string errorCode);
        protected abstract Task SubmitImpl();

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }

            protected set
            {
                SetProperty(ref _isLoading, value);
            }
        }

        public FAObservableCollection<IListItem> Items
        {
            get
            {
                return _items;
            }

            protected set
            {
                SetProperty(ref _items, value);
            }
        }

        /// <summary>
        /// Error codes whose messages a subclass knows. API errors with these codes are shown to
        /// the user but are not logged.
        /// </summary>
        protected Dictionary<string, string> _errorDictionary = new Dictionary<string, string>();

        protected virtual string ConfirmMessage { get; private set; }
        public virtual bool ShouldConfirmBeforeSubmit { get; } = true;

        public AdminViewModelComponent(IUserInteraction userInteraction, ICommonPickers commonPickers, IAdminService adminService, ILog log)
        {
            _userInteraction = userInteraction;
            _commonPickers = commonPickers;
            _adminService = adminService;
            _log = log;
        }

        public void Initialize(IId entity)
        {
            _entity = entity;

            FillItems();
        }

        public async Task<bool> Submit()
        {
            try
            {
                _cancellationTokenSource = new CancellationTokenSource();

                // Only select rows are checked. The first row that is missing a required value
                // stops the submit before IsLoading is set or any confirmation is shown.
                foreach (var item in Items)
                {
                    if(item is AdminSelectItemViewModel selectedItem && !selectedItem.IsValid)
                    {
                        await _userInteraction.ShowAlertSingleOptionAsync(Strings.PleaseReviewYourInput, selectedItem.Name + " is required", "OK");
                        return false;
                    }
                }

                IsLoading = true;

                // When ShouldConfirmBeforeSubmit is false, the confirm dialog is skipped and
                // ConfirmMessage is never read.
                if(!ShouldConfirmBeforeSubmit || await _userInteraction.ShowConfirmCancelAsync(ConfirmMessage, Strings.Yes, Strings.No))
                {
                    await SubmitImpl();

                    await _userInteraction.LowPriorityAlertAsync(string.Format(Strings.XOperationSucceeded, ViewName));

                    return true;
                }

                return false;
            }
            catch(OperationCanceledException)
            {
                _userInteraction.LowPriorityAlert(Strings.OperationWasCancelled);
                return false;
            }
            catch(Exception ex)
            {
                // The message starts as the generic text. A missing network connection replaces it
                // with NoNetworkMessage, and an ApiServiceException uses the subclass's text for
                // its ErrorCode. For example, P-002 on the staff pick form gives
                // PostAlreadyStaffPicked.
                string message = Strings.GeneralAppErrorMessage;

                if(ex is NoNetworkConnectionException)
                {
                    message = Strings.NoNetworkMessage;
                }
                else if(ex is ApiServiceException apiException)
                {
                    message = GetDescriptionFromErrorCode(apiException.ErrorCode);
                }
                
                await _userInteraction.ShowAlertSingleOptionAsync(Strings.OopsExclamationMark, message, "OK");

                LogIfNecessary(ex);

                return false;
            }
            finally
            {
                // Runs on every exit path, including the early return after a failed check, so the
                // loading flag is cleared each time.
                IsLoading = false;
            }
        }

        private void LogIfNecessary(Exception ex)
        {
            if(ex is ApiServiceException apiException && _errorDictionary.ContainsKey(apiException.ErrorCode))
            {
                return;
            }

            _log.Exception(ex);
        }

        public void ViewDestroy()
        {
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Shows an enum picker titled with the row's Title and passes defaultValue to it. The
        /// chosen Id and DisplayName are written back to the row, and a null selection leaves the
        /// row unchanged.
        /// </summary>
        protected async Task SelectOption<T>(AdminSelectItemViewModel itemViewModel, int? defaultValue = null) where T : struct, Enum
        {
            var selection = await _commonPickers.SelectEnum<T>(defaultValue, itemViewModel.Title);

            if(selection != null)
            {
                itemViewModel.Value = (int?)selection.Id;
                itemViewModel.ValueText = selection.DisplayName;
            }
        }
    }
}

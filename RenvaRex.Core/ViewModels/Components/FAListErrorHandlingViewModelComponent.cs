/*
 * Reports list-loading errors inside the list itself instead of as an alert, by inserting a
 * message item that carries the error text and MessageIcon. Without append, the list contents are
 * switched to that single item. With append, the item is added to the existing items, passing a
 * predicate that matches FAListPlaceholderItem entries.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Components
{
    public class FAListErrorHandlingViewModelComponent : ErrorHandlingViewModelComponent<IFAListViewModel>, IFAListErrorHandlingViewModelComponent
    {
        private const string DEFAULT_MESSAGE_ICON = "groups_gray_icon";

        /// <summary>
        /// Read each time an error is handled, so it can be replaced at any point before the error
        /// occurs.
        /// </summary>
        public string MessageIcon { get; set; } = DEFAULT_MESSAGE_ICON;

        public FAListErrorHandlingViewModelComponent(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override async Task HandleExceptionInline(Exception ex, bool append = false)
        {
            if (this._viewModel == null)
            {
                throw new InvalidOperationException($"{nameof(Initialize)} was not called.");
            }

            _coreServices.Log.Exception(ex);

            string text = ex is NoNetworkConnectionException ? Resources.Strings.NoNetworkMessage : Resources.Strings.GeneralServerErrorMessage;

            if (!append || _viewModel.Items == null)
            {
                // Both list operations are given the view model's AliveToken.
                await _viewModel.Items.SwitchToAsync(new[] { new FAListMessageItem() { Title = text, Image = MessageIcon} }, _viewModel.AliveToken);
            }
            else
            {
                await _viewModel.Items.AddRangeAsync(new[] { new FAListMessageItem() { Title = text, Image = MessageIcon } },
                                                     _viewModel.AliveToken, t => t is FAListPlaceholderItem);
            }
        }
    }
}

/*
 * Shows a paged list of the fish species linked to one body of water, with follow buttons and
 * navigation to species details. Prepare stores the id and name. Initialize subscribes to
 * follow-change messages, shows a placeholder and loads the first page, and RequestMoreData
 * fetches later pages by the stored pagination token. Loaded species are also kept in _species,
 * which decides when the empty-state panel appears. Refresh and the panel's Retry button both go
 * through ReloadDataAsync, which cancels any page in flight, resets the cache and token, and
 * starts again from the first page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Configurations;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.FishSpecies;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.Messages;
using MvvmCross.Plugin.Messenger;
using System.Threading;
using RenvaRex.Core.Exceptions;
using MvvmCross;

namespace RenvaRex.Core.ViewModels.BodyofWater
{
    public class BodyOfWaterSpeciesViewModel : FAListViewModel
        , IMvxViewModel<BodyOfWaterSpeciesViewModel.Parameters>
    {
        private readonly IListItemBuilder _listItemBuilder;
        private readonly IBodyOfWaterServiceNew _bodyOfWaterService;
        private string _bodyOfWaterId;
        private string _bodyOfWaterName;
        /// <summary>
        /// Holds every species loaded since the last reload. It is null until the first page
        /// arrives, and reloads empty it.
        /// </summary>
        private IList<FishSpeciesSummaryModel> _species;
        private string _messageTitle;
        private string _messageActionTitle;
        private string _message;
        private bool _shouldShowActionMessage;
        private BootInlineMode _messageMode;
        private IMvxAsyncCommand _messageActionCommand;
        /// <summary>
        /// Held so the follow-change subscription stays active; an MvvmCross messenger subscription
        /// ends when its token is disposed or collected.
        /// </summary>
        private MvxSubscriptionToken _tokenFollowEntityChangeMessage;

        public IMvxAsyncCommand<FAListDataItem> FollowCommand { get; }

        public string MessageImageName => "placeholder_no_species";

        public string MessageTitle
        {
            get => _messageTitle;
            set => SetProperty(ref _messageTitle, value);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public BootInlineMode MessageMode
        {
            get => _messageMode;
            set => SetProperty(ref _messageMode, value);
        }

        public string MessageActionTitle
        {
            get => _messageActionTitle;
            set => SetProperty(ref _messageActionTitle, value);
        }

        public IMvxAsyncCommand MessageActionCommand
        {
            get => _messageActionCommand;
            protected set => SetProperty(ref _messageActionCommand, value);
        }

        /// <summary>
        /// True when the message panel replaces the list, which happens on an empty result or after
        /// a refresh error.
        /// </summary>
        public bool ShouldShowActionView
        {
            get => _shouldShowActionMessage;
            set => SetProperty(ref _shouldShowActionMessage, value);
        }

        public BodyOfWaterSpeciesViewModel(ICoreServices coreServices, IBodyOfWaterServiceNew bodyOfWaterService,
            IListItemBuilder listItemBuilder, IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent) : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _bodyOfWaterService = bodyOfWaterService;
            _listItemBuilder = listItemBuilder;
            FollowCommand = new FAMvxAsyncCommand<FAListDataItem>(FollowAsync);
        }

        public void Prepare(Parameters parameters)
        {
            _bodyOfWaterId = parameters.BodyOfWaterId;
            _bodyOfWaterName = parameters.BodyOfWaterName;
        }

        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();
                // The panel stays hidden until a load finds the list empty or a refresh fails.
                ShouldShowActionView = false;
                // The subscription is made on the main thread, so OnEntityFollowChangeMessage
                // updates rows there.
                _tokenFollowEntityChangeMessage = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnEntityFollowChangeMessage);
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);
                // Errors from this first load appear as a long low-priority alert; HandleException
                // fills the panel only for refresh errors.
                await LoadDataAsync();
            }
            catch (Exception e)
            {
                Log.Exception(e);
                await UserInteraction.LowPriorityAlertAsync(GetErrorMessage(e), AlertLength.Long);
            }
        }

        private string GetErrorMessage(Exception ex)
        {
            // Being offline maps to the no-network text, and every other exception maps to the
            // general error text.
            if (ex is NoNetworkConnectionException)
            {
                return Strings.Common_NoNetwork;
            }

            return Strings.Common_GeneralAppError;
        }

        private async Task LoadDataAsync()
        {
            // The load keeps the token it started with, so a reload that replaces the source while
            // this page is in flight still drops it.
            var cancellationToken = _cancellationTokenSource.Token;
            // Each page holds up to 50 species, and the pagination token is null for the first
            // page.
            var response = await _bodyOfWaterService.GetFishSpeciesForBodyOfWaterAsync(_bodyOfWaterId, 50,
                _paginationToken, cancellationToken);
            var fishSpecies = response.items;

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Stored after the cancellation check, so a dropped page leaves the page position as it
            // was.
            _paginationToken = response.pagination;
            // A null or empty token marks the last page.
            ReachedDataEnd = string.IsNullOrEmpty(_paginationToken);
            // The first page creates the cache and later pages append to it.
            if (_species == null)
            {
                _species = fishSpecies.ToList();
            }
            else
            {
                _species.AddRange(fishSpecies);
            }
            // Emptiness is judged on the whole cache, not on this page alone. For example, a first
            // page of 50 followed by an empty second page keeps the list and skips the panel.
            ShouldShowActionView = _species == null || !_species.Any();
            if (!ShouldShowActionView)
            {
                // Rows are built only for this page and appended, so earlier pages stay in Items.
                var items = new List<IFAItem>(fishSpecies.Select(x => _listItemBuilder.BuildDataItem(
                    x,
                    ListMode.NoPick,
                    isSearchResult: false,
                    isSelected:false,
                    FollowCommand,
                    ShowDetailCommand
                    )));
                // A trailing placeholder row stands in for the next page while more pages remain.
                if (!ReachedDataEnd)
                {
                    items.Add(new FAListPlaceholderItem());
                }
                // The predicate passed with the new rows matches placeholder rows, such as the one
                // added by Initialize or by the previous page.
                await Items.AddRangeAsync(items, cancellationToken, i =>
                {
                    return i is FAListPlaceholderItem;
                });
            }
            else
            {
                ShowActionView();
            }
        }

        /// <summary>
        /// Sets up the empty-state panel: message mode, a text naming the body of water and the
        /// pluralized species type, and no action button.
        /// </summary>
        private void ShowActionView()
        {
            ShouldShowActionView = true;
            MessageTitle = Strings.NoSpecies;
            Message = string.Format(Strings.XDoesNotHaveAnyAssociatedYJustYet, _bodyOfWaterName, EntityType.FishSpecies.Pluralize(true));
            MessageMode = BootInlineMode.Message;
            MessageActionTitle = null;
            MessageActionCommand = null;
        }

        /// <summary>
        /// The next page is loaded with the current source's token inside ExecuteProtected.
        /// </summary>
        protected override Task RequestMoreData(CancellationToken cancellationToken)
        {
            return ExecuteProtected(async () =>
            {
                await LoadDataAsync();
            });
        }

        /// <summary>
        /// Handles refresh failures. The panel shows a server-error title and a Retry button bound
        /// to RefreshAsync, using no-network mode and text for offline errors and error mode
        /// otherwise.
        /// </summary>
        private void HandleException(Exception ex)
        {
            Log.Exception(ex);
            ShouldShowActionView = true;
            MessageTitle = Strings.Common_GeneralServerErrorTitle;
            MessageActionTitle = "Retry";
            MessageActionCommand = new FAMvxAsyncCommand(RefreshAsync);
            if (ex is NoNetworkConnectionException)
            {
                MessageMode = BootInlineMode.NoInternet;
                Message = Strings.Common_NoNetwork;
            }
            else
            {
                MessageMode = BootInlineMode.Error;
                Message = Strings.Common_GeneralServerError;
            }
        }

        protected override async Task RefreshAsync()
        {
            try
            {
                // IsRefreshing is cleared in finally, so the indicator stops on both success and
                // failure.
                IsRefreshing = true;
                await ReloadDataAsync();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        protected virtual async Task ReloadDataAsync()
        {
            ShouldShowActionView = false;
            // The cache restarts with the first page, so the empty state reflects the reloaded list.
            _species?.Clear();
            _paginationToken = null;
            _cancellationTokenSource?.Cancel();
            // The new source is linked to AliveToken, so it is also cancelled when that token is.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            // The list is reset to a single placeholder before the first page is fetched again.
            await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);
            await LoadDataAsync();
        }

        protected override async Task ShowDetail(FAListDataItem item)
        {
            try
            {
                // Passes the row id, clean title and primary image, which is null when the row has
                // none.
                var vmParameters = new PagedFishSpeciesDetailViewModel.Parameters(item.Id, item.CleanTitle, item.PrimaryImage?.Image);
                await NavigationService.Navigate<PagedFishSpeciesDetailViewModel, PagedFishSpeciesDetailViewModel.Parameters>(vmParameters);
            }
            catch (Exception e)
            {
                // Navigation errors are only logged.
                Log.Exception(e);
            }
        }

        private Task FollowAsync(IFAItem item)
        {
            return ExecuteProtected(async () =>
            {
                // The as cast yields null for rows that are not data rows, and that null is passed
                // on to FollowHelper.
                var dataItem = item as FAListDataItem;
                await FollowHelper.ToggleFollowAsync(dataItem, EntityType.FishSpecies);
            });
        }

        /// <summary>
        /// This is async void, so errors are caught and logged here; no caller awaits it.
        /// </summary>
        private async void OnEntityFollowChangeMessage(EntityFollowChangeMessage message)
        {
            try
            {
                await HandleFollowStatusChangeAsync(message.Id, message.IsFollowing);
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        }

        private async Task HandleFollowStatusChangeAsync(string id, bool isFollowing)
        {
            // Looks for a shown row with the changed id; rows that are not data rows give null and
            // never match.
            if (Items?.FirstOrDefault(f => (f as FAListDataItem)?.Id == id) is FAListDataItem dataItem)
            {
                // An unfollowed species leaves the cache, but its row stays in Items.
                var species = _species.FirstOrDefault(x => x.Id == id);
                if (species != null && !isFollowing)
                {
                    _species.Remove(species);
                }

                // Executed mirrors the follow state and enabled is its inverse, so a followed
                // row's button is disabled.
                dataItem.Action.IsActionExecuted = isFollowing;
                dataItem.Action.IsActionEnabled = !isFollowing;
            }
            else if (isFollowing && (_species == null || !_species.Any()))
            {
                // When a species that is not shown is followed while the cache is empty, the list
                // reloads after a one-second delay.
                await Task.Delay(1000);
                await ReloadDataAsync();
            }
        }

        /// <summary>
        /// Carries the id used for fetching and the name used in the empty-state text.
        /// </summary>
        public class Parameters
        {
            public string BodyOfWaterId { get; }
            public string BodyOfWaterName { get; }

            public Parameters(string bodyOfWaterId, string bodyOfWaterName)
            {
                BodyOfWaterId = bodyOfWaterId;
                BodyOfWaterName = bodyOfWaterName;
            }
        }
    }
}

/*
 * Full-screen viewer that pages through an entity's media, starting at a chosen image and loading
 * more pages as the user reaches the end. Prepare copies the incoming Parameters into Media and
 * Count. Initialize seeds a turn-executor session's list state from them and then sets Index. The
 * Index setter triggers RequestMoreData when the last loaded item is shown. On SaveStateToBundle
 * the loaded pages, pagination token and position are written back into Parameters, and on restore
 * they go through Prepare again. A context menu lets the user cancel a pending upload, delete
 * their own media or report someone else's, and each choice either closes or updates the viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.CatchStats.Helpers;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.CommunityFeedback;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Messages.CommunityFeedback;
using RenvaRex.Core.ViewModels.Home.Activity;
using RenvaRex.Core.Services.MediaUploader;

namespace RenvaRex.Core.ViewModels.CommunityFeedback
{
    public class EntityFullImageViewerViewModel : BaseViewModel, IMvxViewModel<EntityFullImageViewerViewModel.Parameters>
    {
        private readonly IMediaOutbox _mediaOutbox;
        private readonly IContextMenu _contextMenu;
        private readonly IEntityMediaService _entityMediaService;
        private readonly IDetailsNavigationService _detailNavigationService;
        private readonly ITurnExecutorFactory _turnExecutorFactory;
        /// <summary>
        /// Paging work runs as turns on the current session, and that session's ListState holds the
        /// pagination token and the started and ended flags.
        /// </summary>
        private readonly TurnExecutorManager<CatchStatsListViewModelComponent.ListState> _executorManager;

        private Parameters _parameters;
        private int _index;
        public List<Media> Media { get; set; }
        public int? Count { get; set; }
        /// <summary>
        /// Position of the displayed image within Media. Reaching the last loaded item (for example
        /// Index 19 with 20 items) asks for the next page. With Media null the comparison is false
        /// and nothing is requested.
        /// </summary>
        public int Index
        {
            get => _index; set
            {
                _index = value;
                if (_index == Media?.Count() - 1)
                {
                    RequestMoreData();
                }
                RaisePropertyChanged();
            }
        }
        public IMvxCommand<FAEntity> EntitySelectedCommand { get; }
        public IMvxCommand MenuCommand { get; }
        /// <summary>
        /// Bundle keys the base class handles on restore; OnSerializedDataRestored acts only on
        /// this one.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>()
        {
            BundleKey,
        };

        private const string BundleKey = "EntityFullImageViewerViewModelBundleKey";

        public EntityFullImageViewerViewModel(ICoreServices coreServices, IMediaOutbox mediaOutbox, IContextMenu contextMenu, IEntityMediaService entityMediaService, ITurnExecutorFactory turnExecutorFactory, IDetailsNavigationService detailNavigationService) : base(coreServices)
        {
            _mediaOutbox = mediaOutbox;
            _contextMenu = contextMenu;
            _entityMediaService = entityMediaService;
            _turnExecutorFactory = turnExecutorFactory;
            _detailNavigationService = detailNavigationService;
            _executorManager = turnExecutorFactory.NewExecutorManager<CatchStatsListViewModelComponent.ListState>();
            Media = new List<Media>();
            MenuCommand = new FAMvxCommand(ShowMenuAsync);
            EntitySelectedCommand = new FAMvxAsyncCommand<FAEntity>(EntitySelectedAsync);
        }

        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;

            // ToList builds a new list, so later concatenation and removal leave the caller's
            // sequence alone. A total count from the caller wins; otherwise the number of loaded
            // items is used.
            Media = _parameters.CurrentMedia?.ToList() ?? new List<Media>();
            Count = _parameters.TotalCount ?? Media.Count();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The session must exist before Index is set below, because the Index setter may call
            // RequestMoreData, which reads the current session's state.
            await _executorManager
                .NewSession(AliveToken)
                .Initialize(InitializeList);

            Index = _parameters.ImageIndex;
        }

        private Task InitializeList(CatchStatsListViewModelComponent.ListState state, CancellationToken cancellationToken)
        {
            // Restores the paging flags and token saved with the parameters. With no saved state
            // both flags default to true, so ProduceNextListPage returns at once and no further
            // pages are fetched.
            state.ExecutionStarted = _parameters?.CurrentState?.ExecutionStarted ?? true;
            state.ExecutionEnded = _parameters?.CurrentState?.ExecutionEnded ?? true;
            state.PaginationToken = _parameters?.CurrentState?.PaginationToken ?? string.Empty;

            return Task.CompletedTask;
        }


        /// <summary>
        /// The viewer is closed before the details screen for the selected entity is shown.
        /// </summary>
        public async Task EntitySelectedAsync(FAEntity entity)
        {
            await NavigationService.Close(this);
            await _detailNavigationService.ShowDetailsAsync(entity);
        }

        private void RequestMoreData()
        {
            ExecuteProtected(async () =>
            {
                // The token is read before waiting for a turn. If the turn's state then carries a
                // different token, an earlier turn already fetched this page, so this request is
                // dropped instead of loading the page twice.
                string paginationOnRequest = _executorManager.Current.CurrentState.PaginationToken;
                using (var result = await _executorManager.Current.RequestTurnAsync())
                {
                    if (result.State.PaginationToken != paginationOnRequest)
                        return;

                    await ProduceNextListPage(result.State, result.CancellationToken);
                }
            });
        }

        private async Task ProduceNextListPage(CatchStatsListViewModelComponent.ListState state, CancellationToken cancellationToken)
        {
            // Once a page has come back without a token the list is complete, and later requests
            // do nothing.
            if (state.ExecutionEnded)
                return;

            // Requests 20 items after the stored token, using the entity type's parent type when
            // there is one.
            var (media, paginationToken) = await _entityMediaService.GetMedia(_parameters.EntityId, _parameters.EntityType.GetParentType() ?? _parameters.EntityType, _parameters.DescSort, 20, state.PaginationToken, cancellationToken);

            // Checked after the await so that a cancelled session doesn't write its page into the
            // state or into Media.
            cancellationToken.ThrowIfCancellationRequested();


            state.PaginationToken = paginationToken;
            // A null token from the service marks the last page.
            state.ExecutionEnded = paginationToken == null;
            state.ExecutionStarted = true;
            // A new list is assigned rather than appended in place. The change is raised
            // explicitly because the Media auto-property doesn't notify on its own.
            Media = Media.Concat(media).ToList();
            await RaisePropertyChanged(nameof(Media));

        }

        private void ShowMenuAsync()
        {
            ExecuteProtected(() =>
            {
                // ElementAtOrDefault returns null when Index is out of range, and no menu is shown
                // then.
                var media = Media.ElementAtOrDefault(Index);
                if (media == null)
                    return;

                var menuItems = new List<MenuItem>();

                // Exactly one entry is offered. Cancel Upload goes to a local, uncredited image
                // whose entity still has an item pending in the outbox. Delete goes to media
                // credited to the current user, or to a local uncredited image with nothing
                // pending. Everything else gets Report.
                if (media.Credit == null && media.LocalImageItem != null && _mediaOutbox.IsItemPending(_parameters.EntityId))
                {
                    menuItems.Add(new MenuItem
                    {
                        Title = "Cancel Upload",
                        IsDestructive = true,
                        Action = (async () =>
                        {
                            await NavigateToPending(media);
                        })
                    });
                }
                else if (media.Credit?.Id == Preferences.UserId || (media.Credit == null && media.LocalImageItem != null))
                {
                    menuItems.Add(new MenuItem
                    {
                        Title = Strings.Delete,
                        IsDestructive = true,
                        Action = (async () =>
                        {
                            await DeleteMedia(media);
                        })
                    });
                }
                else
                {
                    menuItems.Add(new MenuItem
                    {
                        Title = Strings.Report,
                        IsDestructive = true,
                        Action = (async () =>
                        {
                            await ReportMedia(media);
                        })
                    });
                }

                _contextMenu.Show(new MenuArgs
                {
                    Title = string.Empty,
                    Items = menuItems
                });
            });
        }

        private async Task NavigateToPending(Media media)
        {
            await ExecuteProtected(async () =>
            {
                await NavigationService.Close(this);
                // The viewer closes and the activity home opens on its MyActivity state.
                await NavigationService.Navigate<ActivityHomeViewModel, int>(MainNavigationState.MyActivity);
            });
        }

        private async Task ReportMedia(Media media)
        {
            await ExecuteProtected(async () =>
            {
                await NavigationService.Close(this);

                // The report targets the media id and carries the parent entity's type and id.
                await NavigationService.Navigate<ReportIssueViewModel, ReportIssueViewModel.Parameters>(new ReportIssueViewModel.Parameters
                {
                    Id = media.Id,
                    ParentEntityType = _parameters.EntityType,
                    ParentId = _parameters.EntityId,
                    ReportEntityType = ReportIssueViewModel.ReportIssueEntityType.Media
                });
            });
        }
        private async Task DeleteMedia(Media media)
        {
            await ExecuteProtected(async () =>
            {
                // The local list and counters change only after the service delete returns; if it
                // throws, the lines below don't run.
                await _entityMediaService.Delete(_parameters.EntityId, _parameters.EntityType, media.Id, AliveToken);

                Media = Media.Where(c => media.Id != c.Id).ToList();
                Count = Count - 1;
                // Keeps Index on a valid item: with Count going from 5 to 4 and Index 4, Index
                // becomes min(3, 4) = 3. Setting Index can itself request the next page when it
                // lands on the last loaded item.
                Index = Math.Min((Count ?? Media.Count) - 1, Index);

                // Publishes the removal so other messenger subscribers can drop the same media.
                CoreServices.Messenger.Publish(new EntityMediaMessage(this, EntityMediaOperation.Remove, _parameters.EntityId, media));

                // Deleting the last remaining image closes the viewer instead of refreshing it.
                if (Count > 0)
                {
                    await RaisePropertyChanged(nameof(Count));
                    await RaisePropertyChanged(nameof(Media));
                }
                else
                {
                    await NavigationService.Close(this);
                }
            });

        }
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // Copies the live paging state, loaded media, total and position into the parameters,
            // so a restore resumes at the same image with the same pagination token.
            _parameters.CurrentState = _executorManager.Current.CurrentState;
            _parameters.CurrentMedia = Media;
            _parameters.TotalCount = Count;
            _parameters.ImageIndex = Index;

            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            Log.NativeInfo("OnSerializedDataRestored", "OnSerializedDataRestored called");
            if (bundleKey == BundleKey)
            {
                // A payload that fails to deserialize or prepare is ignored.
                try
                {
                    var restoredParams = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                    Prepare(restoredParams);
                    return;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Serves both as navigation input and as the saved-state payload. CurrentState,
        /// CurrentMedia and TotalCount are filled when state is saved, and a caller may supply them
        /// to continue an existing list.
        /// </summary>
        public class Parameters
        {
            public string EntityId { get; set; }
            public string EntityName { get; set; }
            public EntityType EntityType { get; set; }
            public IEnumerable<Media> CurrentMedia { get; set; }
            public int ImageIndex { get; set; }
            public int? TotalCount { get; set; }
            public CatchStatsListViewModelComponent.ListState CurrentState { get; set; }
            /// <summary>
            /// Sort order passed to the media service; defaults to descending.
            /// </summary>
            public bool DescSort { get; set; } = true;
        }
    }
}

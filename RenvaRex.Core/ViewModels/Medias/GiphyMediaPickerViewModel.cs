/*
 * View model for a Giphy picker that lists GIFs or stickers and closes with the chosen Media as
 * its navigation result. The search component owns the item list, which Medias exposes, and runs
 * the trending, search, pagination and clear requests. Initialize loads the GIF feed. After that,
 * LoadDataAsync picks trending or search from the stored SearchTerm, so feed changes, reloads and
 * refreshes repeat the last search. Each command body passes the IgnoreExceptions handler map to
 * ExecuteProtected.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Medias.Helpers;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Medias;
public class GiphyMediaPickerViewModel : BaseViewModel, IMvxViewModelResult<Media>
{
    private readonly IGiphyService _giphyService;
    private readonly IGiphySearchViewModelComponent _giphySearchService;

    public TaskCompletionSource<object> CloseCompletionSource { get; set; }

    public IMessageViewModelComponent MessageViewModelComponent { get; }

    #region Commands
    public IMvxAsyncCommand PaginateCommand { get; }

    public IMvxCommand<IListItem> ItemSelectedCommand  { get; }

    public IMvxCommand<string> SearchCommand { get; }

    public IMvxCommand<GiphyFeed> ChangeFeedCommand { get; }

    public IMvxCommand<TagListItem> WordSelectedCommand { get; }
    #endregion

    public GiphyFeed GiphyFeed { get; private set; }

    public string SearchTerm { get; set; }

    public FAObservableCollection<IListItem> Medias => _giphySearchService.Items;

    public MvxObservableCollection<TagListItem> TrendingWords { get; } = new MvxObservableCollection<TagListItem>();

    public GiphyMediaPickerViewModel(
        ICoreServices coreServices,
        IGiphyService giphyService,
        IGiphySearchViewModelComponent giphySearchService,
        IMessageViewModelComponent messageViewModelComponent)
        : base(coreServices)
    {
        _giphyService = giphyService;
        _giphySearchService = giphySearchService;
        MessageViewModelComponent = messageViewModelComponent;
        ChangeFeedCommand = new FAMvxAsyncCommand<GiphyFeed>(ChangeFeedAsync, null, true);
        SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync, null, true);
        PaginateCommand = new FAMvxAsyncCommand(PaginateAsync, null, true);
        ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ItemSelected, null, false);
    }

    public override async Task Initialize()
    {
        await base.Initialize();

        MessageViewModelComponent.Initialize(this);

        // Goes through ChangeFeedAsync so that GiphyFeed is set before LoadDataAsync reads it.
        await ChangeFeedAsync(GiphyFeed.GIF);
    }

    protected override async Task LoadDataAsync()
    {
        // A null, empty or whitespace term loads the trending items for the current feed. Any
        // other term runs the search again for that feed.
        if (string.IsNullOrWhiteSpace(SearchTerm))
            await LoadTrendingAsync(GiphyFeed);
        else
            await SearchAsync(SearchTerm);
    }

    /// <summary>
    /// ReloadAsync and RefreshAsync do the same thing: they clear the items and then load again.
    /// </summary>
    protected override Task ReloadAsync()
       => ExecuteProtected(async () =>
       {
           await Clear();
           await LoadDataAsync();
       }, IgnoreExceptions);

    protected override Task RefreshAsync()
        => ExecuteProtected(async () =>
        {
            await Clear();
            await LoadDataAsync();
        }, IgnoreExceptions);

    private Task ChangeFeedAsync(GiphyFeed feed)
        => ExecuteProtected(async () =>
        {
            // The feed is stored and announced before loading, because both the trending and
            // search paths read GiphyFeed.
            GiphyFeed = feed;
            await RaisePropertyChanged(nameof(GiphyFeed));

            await LoadDataAsync();
        }, IgnoreExceptions);

    public override Task SearchAsync(string searchText)
        => ExecuteProtected(async () =>
        {
            // The term is stored so that a later feed change, reload or refresh repeats it. An
            // empty or whitespace term stored here sends those later loads to trending instead.
            SearchTerm = searchText;
            MessageViewModelComponent.ShowMessage = false;

            var args = new GiphySearchArgs
            {
                Feed = GiphyFeed,
                SearchTerm = searchText
            };

            // The call is debounced with a delay and tied to AliveToken.
            await _giphySearchService.Search(args, Debouncer.ExecutionTime.Delayed, AliveToken);

            // An empty result shows a message naming GIFs or stickers, depending on the current
            // feed.
            if (Medias.Count == 0)
            {
                MessageViewModelComponent.Show(new ActionMessageModel
                {
                    Title = string.Format(Strings.NoXAvailable, GiphyFeed == GiphyFeed.GIF ? Strings.GIF : Strings.Stickers),
                    Text = Strings.TryChangeSearchTerm,
                    ImageName = null,
                    MainActionText = null,
                    SecondaryActionText = null,
                    Mode = BootInlineMode.Message,
                    ImageSize = AMVImageSize.Large,
                    ImageStyle = ImageStyle.Square
                });
            }
        }, IgnoreExceptions);

    private Task Clear()
        => _giphySearchService.Clear(AliveToken);

    private async Task LoadTrendingAsync(GiphyFeed feed)
    {
        // This path only hides the message. No empty-result message is shown for trending.
        MessageViewModelComponent.ShowMessage = false;

        await _giphySearchService.LoadTrendingAsync(feed, AliveToken);
    }

    private Task ItemSelected(IListItem item)
        => ExecuteProtected(async () =>
        {
            // Items that are not a Media are ignored. A Media is returned as the result of closing
            // this view model.
            if (item is not Media media)
                return;

            await NavigationService.Close(this, media);

        }, IgnoreExceptions);

    private Task PaginateAsync()
        => ExecuteProtected(async () =>
        {
            await _giphySearchService.PaginateAsync();
        }, IgnoreExceptions);

    public override void ViewDestroy(bool viewFinishing = true)
    {
        // Cancels a waiting caller only when the view is finishing and the source is still pending.
        if (viewFinishing
            && CloseCompletionSource is not null
            && !CloseCompletionSource.Task.IsCompleted
            && !CloseCompletionSource.Task.IsFaulted)
            CloseCompletionSource?.TrySetCanceled();

        // The base teardown runs after any pending close source has been cancelled.
        base.ViewDestroy(viewFinishing);
    }
    /// <summary>
    /// A new map is built on each access. Cancellations are mapped to a no-op, and any other
    /// Exception is shown through the message component.
    /// </summary>
    private Dictionary<Type, Func<Exception, Task>> IgnoreExceptions => new()
    {
        { typeof(OperationCanceledException), e => Task.CompletedTask },
        { typeof(Exception), e =>
            {
                MessageViewModelComponent.Show(e);

                return Task.CompletedTask;
            }
        }
    };
}

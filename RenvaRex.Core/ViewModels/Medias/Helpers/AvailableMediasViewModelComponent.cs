/*
 * Builds the picker grid as one list in three parts: the platform items, the media added on the
 * spot (newest first), then the current album's media loaded PageSize at a time. Setup and
 * SetPlatformItems must run before InitializeAsync, which opens the main album and keeps the token
 * that later paging uses. Showing an album rebuilds the grid and restarts paging from the album's
 * start, while the local items survive album changes. ItemFor reuses an item already in the grid,
 * so the grid and the selection can share one item and its state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// The device media the picker offers: the platform items (camera...) first, then the media made
/// on the spot, then the current album page by page. The main album opens first; the user can
/// switch to another album of the device.
/// </summary>
public class AvailableMediasViewModelComponent : IAvailableMediasViewModelComponent
{
    /// <summary>
    /// Number of album media turned into items per page; an album of 130 shows 60, then 60, then
    /// 10.
    /// </summary>
    private const int PageSize = 60;

    private readonly IMediaLibrary _mediaLibrary;
    private readonly IContextMenu _contextMenu;
    private readonly FAObservableCollection<IListItem> _items = new FAObservableCollection<IListItem>();
    private readonly List<IMediaPickerItem> _localItems = new List<IMediaPickerItem>();
    /// <summary>
    /// Album items shown so far, in album order; ItemFor searches them with the local items so a
    /// media does not get a second item.
    /// </summary>
    private readonly List<IMediaPickerItem> _albumItems = new List<IMediaPickerItem>();

    private MediaSelectOptions _options = new MediaSelectOptions();
    private Func<Media, IMediaPickerItem> _buildItemExternally;
    private IReadOnlyList<IListItem> _platformItems = new List<IListItem>();
    private Album _album;
    /// <summary>
    /// How many of the album's media have been paged in; reset to zero whenever an album is shown.
    /// </summary>
    private int _shownAlbumCount;
    /// <summary>
    /// Token saved by InitializeAsync and reused by PaginateAsync, which takes none.
    /// </summary>
    private CancellationToken _token;

    public AvailableMediasViewModelComponent(IMediaLibrary mediaLibrary, IContextMenu contextMenu)
    {
        _mediaLibrary = mediaLibrary;
        _contextMenu = contextMenu;
    }

    /// <summary>
    /// True when something beyond the platform items could show: a local media, or an album that
    /// reports media.
    /// </summary>
    public bool HasMedia => _localItems.Count > 0 || (_album?.HasMedia ?? false);

    public string AlbumName => _album?.Name;

    public IReadOnlyList<IListItem> Items => _items;

    public void Setup(MediaSelectOptions options, Func<Media, IMediaPickerItem> buildItemExternally)
    {
        _options = options ?? new MediaSelectOptions();
        _buildItemExternally = buildItemExternally;
    }

    public void SetPlatformItems(IReadOnlyList<IListItem> platformItems)
    {
        _platformItems = platformItems ?? new List<IListItem>();
    }

    public async Task InitializeAsync(CancellationToken token)
    {
        _token = token;
        // The main album is fetched with the kinds the options allow, so Setup must come first.
        var album = await _mediaLibrary.GetMainAlbum(token, _options.AllowImages, _options.AllowVideos);
        await ShowAlbumAsync(album, token);
    }

    /// <summary>
    /// Lets the user pick one of the device's albums; closing the menu keeps the current one.
    /// </summary>
    public async Task ChangeAlbumAsync(CancellationToken token)
    {
        var albums = await _mediaLibrary.GetAlbumsAsync(token, _options.AllowImages, _options.AllowVideos) ?? new List<Album>();
        Album chosen = null;
        // Each album's menu action only records the choice; the Cancel entry has no action, so
        // dismissing the menu leaves chosen null.
        var choice = await _contextMenu.ShowAsync(Resources.Strings.Albums, albums
            .Select(a => AsyncMenuItem.From(a.Name, () =>
            {
                chosen = a;
                return Task.CompletedTask;
            }))
            .Append(AsyncMenuItem.From(Resources.Strings.Cancel, null, false, true))
            .ToList());

        if (choice?.AsyncAction != null)
        {
            await choice.AsyncAction();
        }

        // With nothing chosen, the current album is shown again, which also rebuilds the grid from
        // its first page.
        if (chosen == null)
        {
            await ShowAlbumAsync(_album, token);
            return;
        }

        // The old album is disposed only when a different object replaces it, never the one about
        // to be shown.
        if (!ReferenceEquals(chosen, _album))
        {
            _album?.Dispose();
        }

        await ShowAlbumAsync(chosen, token);
    }

    public async Task RefreshAlbumAsync(CancellationToken token)
    {
        // The album is refreshed before the grid is rebuilt so the grid shows its updated items.
        _album?.Refresh();
        await ShowAlbumAsync(_album, token);
    }

    public async Task PaginateAsync()
    {
        // An empty page means the album is exhausted or absent, and nothing is appended.
        var page = NextAlbumPage();
        if (page.Count > 0)
        {
            await _items.AddRangeAsync(page.Cast<IListItem>().ToList(), _token);
        }
    }

    /// <summary>
    /// The item shown for the media: the one already in the grid, else the selection's, else a new one.
    /// </summary>
    public IMediaPickerItem ItemFor(Media media)
    {
        if (media == null)
        {
            return null;
        }

        // Matching by reference or by SameMedia finds the existing item even for a different Media
        // object of the same file; the externally built item comes next, and a plain new item
        // last.
        return _localItems.Concat(_albumItems).FirstOrDefault(i => ReferenceEquals(i.Media, media) || SelectedMediasViewModelComponent.SameMedia(i.Media, media))
            ?? _buildItemExternally?.Invoke(media)
            ?? new MediaPickerItem(media);
    }

    public async Task AddLocalAsync(IMediaPickerItem item, CancellationToken aliveToken)
    {
        // A null item, or one already listed, is ignored.
        if (item == null || _localItems.Contains(item))
        {
            return;
        }

        // Newest first: the item goes to the front of the local list and, in the grid, right after
        // the platform items; with 2 platform items it lands at index 2.
        _localItems.Insert(0, item);
        await _items.InsertAsync(_platformItems.Count, new List<IListItem> { item }, aliveToken);
    }

    public async Task<IMediaPickerItem> AddLocalAsync(Media media, CancellationToken aliveToken)
    {
        // Media made on the spot are marked newly added when this method builds the item.
        var item = _buildItemExternally?.Invoke(media) ?? new MediaPickerItem(media, true);
        await AddLocalAsync(item, aliveToken);
        return item;
    }

    public async Task<IReadOnlyList<IMediaPickerItem>> AddLocalAsync(IReadOnlyList<Media> medias, CancellationToken cancellationToken)
    {
        var items = new List<IMediaPickerItem>();
        foreach (var media in medias ?? new List<Media>())
        {
            items.Add(await AddLocalAsync(media, cancellationToken));
        }

        return items;
    }

    public async Task RefreshItemsAsync(IReadOnlyList<IMediaPickerItem> medias, CancellationToken cancellationToken)
    {
        foreach (var item in medias ?? new List<IMediaPickerItem>())
        {
            // Only items currently in the grid are refreshed; the others are skipped.
            if (_items.Contains(item))
            {
                await _items.NotifyItemRefreshedAsync(item, cancellationToken);
            }
        }
    }

    public void Dispose()
    {
        _album?.Dispose();
        _album = null;
    }

    private async Task ShowAlbumAsync(Album album, CancellationToken token)
    {
        // The paging state is reset for the new album before the grid is rebuilt.
        _album = album;
        _albumItems.Clear();
        _shownAlbumCount = 0;

        // The grid is replaced in one switch: platform items, then local items, then the album's
        // first page.
        var items = new List<IListItem>(_platformItems);
        items.AddRange(_localItems);
        items.AddRange(NextAlbumPage());
        await _items.SwitchToAsync(items, token);
    }

    private List<IMediaPickerItem> NextAlbumPage()
    {
        var medias = _album?.Items;
        // No album, or every media already paged in, gives an empty page.
        if (medias == null || _shownAlbumCount >= medias.Count)
        {
            return new List<IMediaPickerItem>();
        }

        // Items come through ItemFor, so an album media that was already added locally reuses that
        // item.
        var page = medias.Skip(_shownAlbumCount).Take(PageSize).Select(ItemFor).ToList();
        _shownAlbumCount += page.Count;
        _albumItems.AddRange(page);
        return page;
    }
}

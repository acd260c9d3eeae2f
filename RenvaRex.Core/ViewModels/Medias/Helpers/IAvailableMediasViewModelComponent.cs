/*
 * Declares the component that lists media available for picking, one album at a time, together
 * with items supplied by the platform. Setup takes the options and a factory that turns a Media
 * into a picker item. InitializeAsync loads the items, ChangeAlbumAsync and RefreshAlbumAsync
 * reload them, and PaginateAsync extends the list. ItemFor maps a Media to its picker item. The
 * AddLocalAsync overloads add local media singly or in batches.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface IAvailableMediasViewModelComponent
{
    bool HasMedia { get; }
    string AlbumName { get; }
    IReadOnlyList<IListItem> Items { get; }
    void Setup(MediaSelectOptions options, Func<Media, IMediaPickerItem> buildItemExternally);
    void SetPlatformItems(IReadOnlyList<IListItem> platformItems);
    Task InitializeAsync(CancellationToken token);
    Task ChangeAlbumAsync(CancellationToken token);
    Task RefreshAlbumAsync(CancellationToken token);
    Task PaginateAsync();
    IMediaPickerItem ItemFor(Media media);
    Task AddLocalAsync(IMediaPickerItem item, CancellationToken aliveToken);
    Task<IMediaPickerItem> AddLocalAsync(Media media, CancellationToken aliveToken);
    Task<IReadOnlyList<IMediaPickerItem>> AddLocalAsync(IReadOnlyList<Media> medias, CancellationToken cancellationToken);
    Task RefreshItemsAsync(IReadOnlyList<IMediaPickerItem> medias, CancellationToken cancellationToken);
    void Dispose();
}

/*
 * Declares the component that holds the media chosen in the picker. Items can be added singly or
 * in batches, removed, toggled, edited or handled as invalid. Each of these is an async call that
 * takes a cancellation token. GetMedias returns the resulting Media list. OnSelectionChanged and
 * OnNewMediaCreated are AsyncEventHandler events, so subscribers can run asynchronous work.
 * UnvalidatedItemsCount exposes how many items are still unvalidated.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface ISelectedMediasViewModelComponent
{
    int UnvalidatedItemsCount { get; }
    IReadOnlyList<IListItem> Items { get; }
    event AsyncEventHandler<MediaCreationEventArgs> OnNewMediaCreated;
    event AsyncEventHandler<EventArgs> OnSelectionChanged;
    Task<IReadOnlyList<Media>> GetMedias();
    Task SetInitialAsync(IEnumerable<IMediaPickerItem> initialSelection, CancellationToken token);
    Task AddAsync(IReadOnlyList<IMediaPickerItem> pickerItems, CancellationToken cancellationToken);
    Task AddAsync(IMediaPickerItem media, CancellationToken token);
    Task RemoveAsync(IMediaPickerItem media, CancellationToken token);
    Task ToogleAsync(IMediaPickerItem media, CancellationToken token);
    Task EditAsync(IMediaPickerItem media, CancellationToken token);
    Task HandleInvalidAsync(IMediaPickerItem media, CancellationToken token);
    void Setup(MediaSelectOptions options);
    IMediaPickerItem ItemFor(Media media);
}

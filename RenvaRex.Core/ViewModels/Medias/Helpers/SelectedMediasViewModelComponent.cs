/*
 * Keeps the chosen media as list items in the order they were added. Each add first checks the
 * count through the validation service, then validates the media itself and marks the item, so an
 * invalid media can stay in the selection while GetMedias leaves it out. Setup passes the options
 * on to the validation service, so it must run before any add. Duplicates are recognised by
 * SameMedia, and each public call that changes the list raises OnSelectionChanged once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// The media the user chose, in the order chosen. A media is checked when it is added: one that
/// would exceed the count allowed is refused with a notice, one that breaks the options (a video
/// too long) stays in the selection marked invalid until it is edited or removed. Only valid media
/// are handed back.
/// </summary>
public class SelectedMediasViewModelComponent : ISelectedMediasViewModelComponent
{
    private readonly IMediaValidationService _validationService;
    private readonly IPlatformEditMediaService _editMediaService;
    private readonly IUserInteraction _userInteraction;
    private readonly FAObservableCollection<IListItem> _items = new FAObservableCollection<IListItem>();

    private MediaSelectOptions _options = new MediaSelectOptions();

    public SelectedMediasViewModelComponent(IMediaValidationService validationService, IPlatformEditMediaService editMediaService, IUserInteraction userInteraction)
    {
        _validationService = validationService;
        _editMediaService = editMediaService;
        _userInteraction = userInteraction;
    }

    public event AsyncEventHandler<MediaCreationEventArgs> OnNewMediaCreated;

    public event AsyncEventHandler<EventArgs> OnSelectionChanged;

    public int UnvalidatedItemsCount => _items.Count;

    public IReadOnlyList<IListItem> Items => _items;

    public void Setup(MediaSelectOptions options)
    {
        _options = options ?? new MediaSelectOptions();
        _validationService.Setup(_options);
    }

    public Task<IReadOnlyList<Media>> GetMedias()
    {
        // A media is handed back only when both flags say it passed.
        IReadOnlyList<Media> medias = PickerItems().Where(i => i.IsValid && !i.IsInvalid).Select(i => i.Media).ToList();
        return Task.FromResult(medias);
    }

    public async Task SetInitialAsync(IEnumerable<IMediaPickerItem> initialSelection, CancellationToken token)
    {
        // The initial selection is validated and marked, but it is not checked against the count
        // and no change event is raised.
        var items = (initialSelection ?? Enumerable.Empty<IMediaPickerItem>()).Where(i => i != null).ToList();
        foreach (var item in items)
        {
            await ValidateAsync(item);
        }

        await _items.SwitchToAsync(items.Cast<IListItem>().ToList(), token);
    }

    public async Task AddAsync(IReadOnlyList<IMediaPickerItem> pickerItems, CancellationToken cancellationToken)
    {
        var changed = false;
        // Items are added one at a time, so the count check sees those added earlier in the same
        // call; the event is raised once, and only if any item was added.
        foreach (var item in pickerItems ?? new List<IMediaPickerItem>())
        {
            changed |= await AddOneAsync(item, cancellationToken);
        }

        if (changed)
        {
            await RaiseSelectionChanged();
        }
    }

    public async Task AddAsync(IMediaPickerItem media, CancellationToken token)
    {
        if (await AddOneAsync(media, token))
        {
            await RaiseSelectionChanged();
        }
    }

    public async Task RemoveAsync(IMediaPickerItem media, CancellationToken token)
    {
        // The lookup goes by media, not by item, so a different item for the same file still
        // removes the selected one.
        var selected = Find(media?.Media);
        if (selected == null)
        {
            return;
        }

        await _items.RemoveAsync(selected, token);
        await RaiseSelectionChanged();
    }

    /// <summary>
    /// Removes when an item for the same media is already selected; otherwise adds.
    /// </summary>
    public Task ToogleAsync(IMediaPickerItem media, CancellationToken token)
        => Find(media?.Media) != null ? RemoveAsync(media, token) : AddAsync(media, token);

    /// <summary>
    /// Crops a photo to the options' ratio or trims a video to the longest allowed; the edited copy
    /// takes the original's place in the selection.
    /// </summary>
    public async Task EditAsync(IMediaPickerItem media, CancellationToken token)
    {
        if (media?.Media == null || !media.CanEdit)
        {
            return;
        }

        // Videos are trimmed to the maximum duration and images are cropped to the ratio.
        var edited = media.Media.IsVideo
            ? await _editMediaService.EditVideo(media.Media, _options.MaxDuration)
            : await _editMediaService.EditImage(media.Media, _options.AspectRatio);
        // A null result, or a token cancelled during editing, leaves the selection unchanged.
        if (edited == null || token.IsCancellationRequested)
        {
            return;
        }

        var editedItem = new MediaPickerItem(edited, true);
        // The edited copy is validated before it enters the list, so it shows its own state.
        await ValidateAsync(editedItem);

        var original = Find(media.Media);
        if (original != null)
        {
            // Replacing in place keeps the original's position; if the original has left the
            // selection, the copy is appended instead.
            await _items.ReplaceFirstAsync(i => ReferenceEquals(i, original), editedItem, token);
        }
        else
        {
            await _items.AddRangeAsync(new List<IListItem> { editedItem }, token);
        }

        if (OnNewMediaCreated != null)
        {
            await OnNewMediaCreated(this, new MediaCreationEventArgs(editedItem));
        }

        // Both the creation event and the selection event fire after the list has changed.
        await RaiseSelectionChanged();
    }

    /// <summary>
    /// Tells why the media is refused; an editable one can be fixed by editing, otherwise it is
    /// taken out of the selection.
    /// </summary>
    public async Task HandleInvalidAsync(IMediaPickerItem media, CancellationToken token)
    {
        var validation = await _validationService.ValidateMedia(media.Media);
        var message = validation.Message?.Body ?? Resources.Strings.GeneralServerErrorMessage;

        // An Other result, from a wrong kind or a missing media, cannot be fixed by editing, so
        // only an alert is shown before removal.
        if (media.CanEdit && validation.Result != MediaValidationResult.Other)
        {
            // Confirming edits the media and keeps it, even when the edit produces nothing;
            // declining falls through to removal.
            if (await _userInteraction.ShowConfirmCancelAsync(message, Resources.Strings.Edit, Resources.Strings.Remove))
            {
                await EditAsync(media, token);
                return;
            }
        }
        else
        {
            await _userInteraction.LowPriorityAlertAsync(message);
        }

        await RemoveAsync(media, token);
    }

    public IMediaPickerItem ItemFor(Media media) => Find(media);

    private async Task<bool> AddOneAsync(IMediaPickerItem item, CancellationToken token)
    {
        // Items without media, or whose media is already selected, are skipped and count as no
        // change.
        if (item?.Media == null || Find(item.Media) != null)
        {
            return false;
        }

        // The count check uses the media currently selected, before this one is added.
        var current = PickerItems().Select(i => i.Media).ToList();
        var collectionValidation = await _validationService.PreValidateMedia(current, item.Media);
        if (!collectionValidation.IsOk)
        {
            // A refusal that has no message is silent.
            if (collectionValidation.Message?.Body is string body)
            {
                await _userInteraction.LowPriorityAlertAsync(body);
            }

            return false;
        }

        // A media that fails its own checks is still added, marked invalid.
        await ValidateAsync(item);
        await _items.AddRangeAsync(new List<IListItem> { item }, token);
        return true;
    }

    private async Task ValidateAsync(IMediaPickerItem item)
    {
        var validation = await _validationService.ValidateMedia(item.Media);
        item.IsValid = validation.IsOk;
        if (item is MediaPickerItem pickerItem)
        {
            // IsInvalid is set only on MediaPickerItem; other implementations get IsValid alone.
            pickerItem.IsInvalid = !validation.IsOk;
        }
    }

    private IEnumerable<IMediaPickerItem> PickerItems() => _items.OfType<IMediaPickerItem>();

    private IMediaPickerItem Find(Media media)
    {
        if (media == null)
        {
            return null;
        }

        // Returns the first item whose media is the same object or matches by SameMedia.
        return PickerItems().FirstOrDefault(i => ReferenceEquals(i.Media, media) || SameMedia(i.Media, media));
    }

    /// <summary>
    /// The same device file, or the same remote media.
    /// </summary>
    internal static bool SameMedia(Media a, Media b)
    {
        if (a == null || b == null)
        {
            return false;
        }

        // When both are device files, their id-or-path alone decides, even if their URIs or ids
        // would match.
        if (a.LocalImageItem != null && b.LocalImageItem != null)
        {
            return a.LocalImageItem.IdOrPath == b.LocalImageItem.IdOrPath;
        }

        // Otherwise a shared non-empty URI, then a shared non-empty id, counts as the same media.
        if (!string.IsNullOrEmpty(a.MediaUri) && a.MediaUri == b.MediaUri)
        {
            return true;
        }

        return !string.IsNullOrEmpty(a.Id) && a.Id == b.Id;
    }

    /// <summary>
    /// With no subscriber a completed task is returned, so callers can always await the result.
    /// </summary>
    private Task RaiseSelectionChanged() => OnSelectionChanged?.Invoke(this, EventArgs.Empty) ?? Task.CompletedTask;
}

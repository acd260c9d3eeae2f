using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// One media of the picker grid and of the selection: whether it is chosen (and where in the
/// selection), whether it passed validation, and whether the user just made it (camera, edit).
/// </summary>
public class MediaPickerItem : MvxNotifyPropertyChanged, IMediaPickerItem
{
    private bool _isValid = true;
    private bool _isInvalid;
    private bool _isSelected;
    private int _position;

    public MediaPickerItem(Media media, bool isNewlyAdded = false)
    {
        Media = media;
        IsNewlyAdded = isNewlyAdded;
    }

    public Media Media { get; }

    public bool IsNewlyAdded { get; }

    /// <summary>
    /// Set by the selection when the media failed validation.
    /// </summary>
    public bool IsInvalid
    {
        get => _isInvalid;
        set => SetProperty(ref _isInvalid, value);
    }

    public bool IsValid
    {
        get => _isValid;
        set => SetProperty(ref _isValid, value);
    }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public int Position
    {
        get => _position;
        set => SetProperty(ref _position, value);
    }

    /// <summary>
    /// Photos and videos can be cropped or trimmed; GIFs cannot.
    /// </summary>
    public bool CanEdit => Media != null && Media.Type != MediaTypes.Giphy;
}

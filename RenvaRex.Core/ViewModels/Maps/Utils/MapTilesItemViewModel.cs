using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

/// <summary>
/// A row offering one kind of map tiles (a base map type, a layer or a weather layer) with its
/// picture, badges and selection.
/// </summary>
public class MapTilesItemViewModel<T> : MvxNotifyPropertyChanged
{
    private bool _isSelected;
    private SelectableItemStyle? _style;

    public T Id { get; set; }
    public string Title { get; set; }
    public string Subtitle { get; set; }
    public Media Image { get; set; }
    public string BadgeText { get; set; }
    public bool ShowVipBadge { get; set; }

    /// <summary>
    /// Offered without membership.
    /// </summary>
    public bool IsFree { get; set; }
    public string TagText { get; set; }
    public Media TagImage { get; set; }
    public IMvxCommand ShowDetailsCommand { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public SelectableItemStyle? Style
    {
        get => _style;
        set => SetProperty(ref _style, value);
    }
}

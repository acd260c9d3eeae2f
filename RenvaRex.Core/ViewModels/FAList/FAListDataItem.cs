using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// An entity row of an FA list. Components lists the parts the row shows (title, subtitle, image,
/// action button, menu...). Two rows are equal when they have the same Id and were built with the
/// same hash factor, so one entity can appear in two lists of the same screen as different rows.
/// </summary>
public class FAListDataItem : MvxNotifyPropertyChanged, IFAItem, IId
{
    private readonly int _listItemHashFactorId;
    private AttributedText _title;
    private AttributedText _subtitle;
    private FAListDataItemImage _primaryImage;
    private bool _isSelected;
    private bool _isDisabled;
    private bool _isMenuVisible;

    public FAListDataItem(int listItemHashFactorId = 0)
    {
        _listItemHashFactorId = listItemHashFactorId;
    }

    public string Id { get; set; }

    public AttributedText Title
    {
        get => _title;
        set
        {
            SetProperty(ref _title, value);
            RaisePropertyChanged(nameof(CleanTitle));
        }
    }

    /// <summary>
    /// The title as plain text, without badges.
    /// </summary>
    public string CleanTitle => Title?.ToString();

    public AttributedText Subtitle
    {
        get => _subtitle;
        set => SetProperty(ref _subtitle, value);
    }

    public FAListDataItemImage PrimaryImage
    {
        get => _primaryImage;
        set
        {
            SetProperty(ref _primaryImage, value);
            RaisePropertyChanged(nameof(FirstMedia));
        }
    }

    /// <summary>
    /// The primary image's media, or null.
    /// </summary>
    public Media FirstMedia => PrimaryImage?.Image;

    public List<FAListItemComponent> Components { get; set; } = new List<FAListItemComponent>();

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public bool IsDisabled
    {
        get => _isDisabled;
        set => SetProperty(ref _isDisabled, value);
    }

    /// <summary>
    /// The row's action button, when it has one.
    /// </summary>
    public FAListDataItemAction Action { get; set; }

    public IMvxCommand<FAListDataItem> MenuCommand { get; set; }

    public bool IsMenuVisible
    {
        get => _isMenuVisible;
        set => SetProperty(ref _isMenuVisible, value);
    }

    public override bool Equals(object obj) =>
        obj is FAListDataItem other
        && other.GetType() == GetType()
        && Id == other.Id
        && _listItemHashFactorId == other._listItemHashFactorId;

    public override int GetHashCode() => HashCode.Combine(Id, _listItemHashFactorId);
}

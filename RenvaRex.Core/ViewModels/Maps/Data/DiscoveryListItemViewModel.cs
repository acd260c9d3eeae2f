/*
 * A bindable row of the map discovery list. Only IsFavorite and IsFollowing raise change
 * notifications; every other property is a plain auto-property, so changing it after the row is
 * bound would not update the view.
 */
using System.Windows.Input;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps.Data;

/// <summary>
/// A row of the map discovery list. Favorite and follow state change in place, so they notify.
/// </summary>
public class DiscoveryListItemViewModel : MvxNotifyPropertyChanged, IListItem, IId, IEntityType, ITwoLinesListItem, IFollowableListItem
{
    /// <summary>
    /// Backing fields for the two values that can change while the row is on screen.
    /// </summary>
    private bool _isFavorite;
    private bool _isFollowing;

    public string Id { get; set; }
    /// <summary>
    /// Name is AttributedText rather than a string, so code that needs plain text has to convert
    /// it.
    /// </summary>
    public AttributedText Name { get; set; }
    public EntityType Type { get; set; }
    public string Subtitle { get; set; }
    public string FishSubtitle { get; set; }
    public Media Photo { get; set; }
    public string PhotoCount { get; set; }
    public string Date { get; set; }
    public bool IsStaffPicked { get; set; }

    public bool IsFavorite
    {
        get => _isFavorite;
        set => SetProperty(ref _isFavorite, value);
    }

    public bool IsFollowing
    {
        get => _isFollowing;
        set => SetProperty(ref _isFollowing, value);
    }

    /// <summary>
    /// Four tag slots, each with its own text and photo.
    /// </summary>
    public string Tag1Text { get; set; }
    public Media Tag1Photo { get; set; }
    public string Tag2Text { get; set; }
    public Media Tag2Photo { get; set; }
    public string Tag3Text { get; set; }
    public Media Tag3Photo { get; set; }
    public string Tag4Text { get; set; }
    public Media Tag4Photo { get; set; }

    public string Rating { get; set; }
    public string RatingCount { get; set; }

    /// <summary>
    /// The three commands are set from outside; the row holds no handler logic of its own.
    /// </summary>
    public ICommand ToggleFavoriteCommand { get; set; }
    public ICommand ToggleFollowCommand { get; set; }
    public ICommand ItemSelectedCommand { get; set; }
}

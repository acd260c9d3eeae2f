using System.Windows.Input;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

/// <summary>
/// A tag chip. Tags are enabled unless told otherwise; OriginalValue keeps the raw value behind a
/// reformatted Name.
/// </summary>
public class TagListItem : MvxNotifyPropertyChanged, ISelectableListItem
{
    private bool _selected;
    private bool _enabled = true;

    public string Id { get; set; }
    public string Name { get; set; }
    public string OriginalValue { get; set; }
    public Media Image { get; set; }
    public TagListItemStyle TagListItemStyle { get; set; }

    public bool Selected
    {
        get => _selected;
        set
        {
            SetProperty(ref _selected, value);
            RaisePropertyChanged(nameof(IsSelected));
        }
    }

    public bool Enabled
    {
        get => _enabled;
        set
        {
            SetProperty(ref _enabled, value);
            RaisePropertyChanged(nameof(IsSelectionEnabled));
        }
    }

    /// <summary>
    /// The same state as Selected, for code that handles any selectable row.
    /// </summary>
    public bool IsSelected
    {
        get => Selected;
        set => Selected = value;
    }

    /// <summary>
    /// The same state as Enabled.
    /// </summary>
    public bool IsSelectionEnabled
    {
        get => Enabled;
        set => Enabled = value;
    }

    public ICommand SelectCommand { get; set; }
    public ICommand DeleteCommand { get; set; }
}

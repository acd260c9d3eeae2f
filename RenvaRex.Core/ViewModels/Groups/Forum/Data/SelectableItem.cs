using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups.Forum.Data;

/// <summary>
/// Wraps an option so a picker list can mark it selected.
/// </summary>
public class SelectableItem<T> : MvxNotifyPropertyChanged
{
    private bool _isSelected;

    public T Item { get; set; }
    public string Title { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }
}

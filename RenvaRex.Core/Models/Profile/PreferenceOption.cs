using MvvmCross.ViewModels;

namespace RenvaRex.Core.Models.Profile;

/// <summary>
/// One choice in a preference picker; the picker toggles IsSelected and the row follows it.
/// </summary>
public class PreferenceOption : MvxNotifyPropertyChanged
{
    private bool _isSelected;

    public int Id { get; set; }
    public string Name { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }
}

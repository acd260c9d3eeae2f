using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// A message row (empty list, no network, error) with an optional image.
/// </summary>
public class FAListMessageItem : MvxNotifyPropertyChanged, IFAItem
{
    private string _title;

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    /// <summary>
    /// The image bundle name, or null for none.
    /// </summary>
    public string Image { get; set; }

    public void UpdateTitle(string title)
    {
        Title = title;
    }
}

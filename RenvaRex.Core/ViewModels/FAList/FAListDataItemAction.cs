using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// The action button of a list row (follow, join, invite...): its command, and whether it is done
/// and can be tapped. Raises change notifications so the button follows the state.
/// </summary>
public class FAListDataItemAction : MvxNotifyPropertyChanged
{
    private bool _isActionExecuted;
    private bool _isActionEnabled = true;

    public IMvxCommand<FAListDataItem> ActionCommand { get; set; }

    public bool IsActionExecuted
    {
        get => _isActionExecuted;
        set => SetProperty(ref _isActionExecuted, value);
    }

    public bool IsActionEnabled
    {
        get => _isActionEnabled;
        set => SetProperty(ref _isActionEnabled, value);
    }
}

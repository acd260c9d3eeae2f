using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using MvvmCross.Navigation;

namespace RenvaRex.Core.ViewModels.Home.More;

/// <summary>
/// One entry of the More menu, or a section header when IsSectionHeader is set. Tapping an entry
/// opens its ViewModelType.
/// </summary>
public class MoreDataModel
{
    public string Id { get; set; }
    public AttributedText Name { get; set; }
    public string SectionName { get; set; }
    public bool IsSectionHeader { get; set; }
    public MoreType Type { get; set; }
    public Media Image { get; set; }
    public bool ShowInTab { get; set; } = true;
    public Type ViewModelType { get; set; }
    public MoreDataModel Parent { get; set; }

    public virtual Task Navigate(IMvxNavigationService navigationService)
        => navigationService.Navigate(ViewModelType);
}

/// <summary>
/// A More menu entry that opens its view model with LaunchArgs.
/// </summary>
public class MoreDataModel<TParameter> : MoreDataModel
{
    public TParameter LaunchArgs { get; set; }

    public override Task Navigate(IMvxNavigationService navigationService)
        => navigationService.Navigate(ViewModelType, LaunchArgs);
}

/*
 * View model for one entry in the map tools list; only ShowVipBadge and IsSelected raise change
 * notifications, so changing the other properties after binding does not update the view.
 */
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class MapToolItemViewModel : MvxNotifyPropertyChanged
{
  public MapToolsType Id { get; set; }
  public string Title { get; set; }
  public string Subtitle { get; set; }
  public Media Image { get; set; }
  public bool ShowToggle { get; set; }

  private bool _showVipBadge;
  public bool ShowVipBadge
  {
    get => _showVipBadge;
    set => SetProperty(ref _showVipBadge, value);
  }

  private bool _isSelected;
  public bool IsSelected
  {
    get => _isSelected;
    set => SetProperty(ref _isSelected, value);
  }
  public IMvxCommand MapToolClickCommand { get; set; }
}

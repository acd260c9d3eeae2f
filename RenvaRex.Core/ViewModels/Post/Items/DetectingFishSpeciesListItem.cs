/*
 * A list row whose IsDetecting flag raises change notifications, so a bound view refreshes when
 * the flag flips.
 */
using RenvaRex.Core.Lists.Items.Common;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post.Items;

public class DetectingFishSpeciesListItem : MvxNotifyPropertyChanged, IListItem
{
    private bool _isDetecting;

    public bool IsDetecting
    {
        get => _isDetecting;
        set => SetProperty(ref _isDetecting, value);
    }
}

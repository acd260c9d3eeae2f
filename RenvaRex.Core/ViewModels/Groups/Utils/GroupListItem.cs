using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

/// <summary>
/// A group card in a groups list. The builder refreshes it in place when the group changes.
/// </summary>
public class GroupListItem : MvxNotifyPropertyChanged, IListItem, IId
{
    private string _name;
    private Media _photo;
    private string _subtitle;

    public string Id { get; set; }

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public Media Photo
    {
        get => _photo;
        set => SetProperty(ref _photo, value);
    }

    public string Subtitle
    {
        get => _subtitle;
        set => SetProperty(ref _subtitle, value);
    }
}

using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Home.Activity.Items;

/// <summary>
/// A notification setting row with email and push switches; the commands hand the row to the
/// screen, which flips the setting and refreshes the row.
/// </summary>
public class NotificationSettingsEditListItem : MvxNotifyPropertyChanged, INotificationSettingsListItem
{
    private bool _allowEmail;
    private bool _allowPush;

    public string Id { get; set; }
    public string SectionCode { get; set; }
    public AttributedText Name { get; set; }

    public bool AllowEmail
    {
        get => _allowEmail;
        set => SetProperty(ref _allowEmail, value);
    }

    public bool AllowPush
    {
        get => _allowPush;
        set => SetProperty(ref _allowPush, value);
    }

    public IMvxCommand<IListItem> EmailToggleCommand { get; set; }
    public IMvxCommand<IListItem> PushToggleCommand { get; set; }
}

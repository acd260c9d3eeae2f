using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Home.Activity.Items;

/// <summary>
/// A notification settings row that opens the settings of its section when tapped.
/// </summary>
public class NotificationSettingsListItem : INotificationSettingsListItem
{
    public string Id { get; set; }
    public string SectionCode { get; set; }
    public AttributedText Name { get; set; }
}

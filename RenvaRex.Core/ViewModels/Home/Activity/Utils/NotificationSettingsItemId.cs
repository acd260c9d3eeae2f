namespace RenvaRex.Core.ViewModels.Home.Activity.Utils
{
    /// <summary>
    /// The notification settings screens whose rows the details builder produces: three for the
    /// user's own settings and two for a group or page.
    /// </summary>
    public enum NotificationSettingsItemId
    {
        General,
        Posts,
        Other,
        Group,
        Page
    }
}

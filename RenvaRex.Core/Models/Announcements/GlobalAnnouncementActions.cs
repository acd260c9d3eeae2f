/*
 * Actions on a global announcement, numbered 1 to 4 in declaration order.
 */
namespace RenvaRex.Core.Models.Announcements
{
    public enum GlobalAnnouncementActions
    {
        Main = 1,
        Secondary,
        ContentLink,
        Dismiss
    }
}

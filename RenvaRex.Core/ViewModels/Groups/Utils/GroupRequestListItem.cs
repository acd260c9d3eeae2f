namespace RenvaRex.Core.ViewModels.Groups.Utils
{
    /// <summary>
    /// A row for one request to join a group, with decline, approve and menu actions.
    /// </summary>
    public class GroupRequestListItem
    {
    }
}

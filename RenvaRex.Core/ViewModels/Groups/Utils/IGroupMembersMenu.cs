namespace RenvaRex.Core.ViewModels.Groups.Utils
{
    /// <summary>
    /// Context menu showing the actions available on a group member.
    /// </summary>
    public interface IGroupMembersMenu : RenvaRex.Core.Services.IContextMenu
    {
    }
}

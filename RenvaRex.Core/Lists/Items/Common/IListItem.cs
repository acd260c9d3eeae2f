namespace RenvaRex.Core.Lists.Items.Common
{
    /// <summary>
    /// Marks an object that can be shown as a row of the app's lists. What a row offers comes from
    /// the other list item interfaces it implements.
    /// </summary>
    public interface IListItem
    {
    }
}

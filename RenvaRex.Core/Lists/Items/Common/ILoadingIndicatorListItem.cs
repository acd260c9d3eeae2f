namespace RenvaRex.Core.Lists.Items.Common
{
    /// <summary>
    /// A row that stands for content still loading, such as the spinner at the end of a paged
    /// list.
    /// </summary>
    public interface ILoadingIndicatorListItem : IListItem
    {
    }
}

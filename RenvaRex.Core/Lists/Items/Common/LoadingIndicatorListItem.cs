namespace RenvaRex.Core.Lists.Items.Common
{
    /// <summary>
    /// A spinner row shown while a list loads.
    /// </summary>
    public class LoadingIndicatorListItem : ILoadingIndicatorListItem
    {
    }
}

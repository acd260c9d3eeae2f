namespace RenvaRex.Core.Lists.Items.Common
{
    /// <summary>
    /// A section heading row; two headings are the same row when their names match.
    /// </summary>
    public interface IHeaderListItem : INamedListItem
    {
    }
}

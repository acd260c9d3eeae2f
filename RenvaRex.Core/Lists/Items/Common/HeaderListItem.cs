namespace RenvaRex.Core.Lists.Items.Common
{
    using RenvaRex.Core.Models.Text;

    /// <summary>
    /// A plain section heading row.
    /// </summary>
    public class HeaderListItem : IHeaderListItem
    {
        public AttributedText Name { get; set; }
    }
}

/*
 * List item that shows its name as attributed text.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    using RenvaRex.Core.Models.Text;

    public interface INamedListItem : IListItem
    {
        AttributedText Name { get; }
    }
}

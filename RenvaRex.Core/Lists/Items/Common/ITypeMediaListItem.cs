/*
 * List item that carries a media value for its type.
 */
namespace RenvaRex.Core.Lists.Items.Common
{
    using RenvaRex.Core.Models.Imaging;

    public interface ITypeMediaListItem : IListItem
    {
        Media TypeMedia { get; }
    }
}

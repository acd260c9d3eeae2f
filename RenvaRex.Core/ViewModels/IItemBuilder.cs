/*
 * Builds a list item from a read-only source item, or updates an existing one from it.
 */
namespace RenvaRex.Core.ViewModels;

public interface IItemBuilder<TListItem, in TReadonlyItem>
{
    void Update(TListItem item, TReadonlyItem originalItem);
    TListItem Build(TReadonlyItem originalItem);
}

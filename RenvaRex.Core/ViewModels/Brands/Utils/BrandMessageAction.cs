/*
 * Five brand change kinds: created, updated, deleted, added and removed.
 */
namespace RenvaRex.Core.ViewModels.Brands.Utils;

public enum BrandMessageAction
{
    Created,
    Updated,
    Deleted,
    Added,
    Removed,
}

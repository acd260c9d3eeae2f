/*
 * Kinds of change to a page: created, updated or deleted.
 */
namespace RenvaRex.Core.ViewModels.FAPages.Utils;

public enum FAPageMessageAction
{
    Created,
    Updated,
    Deleted
}

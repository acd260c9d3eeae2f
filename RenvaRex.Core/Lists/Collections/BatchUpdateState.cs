/*
 * Marks whether a batch of list updates is starting or ending.
 */
namespace RenvaRex.Core.Lists.Collections
{
    public enum BatchUpdateState
    {
        Start,
        End
    }
}

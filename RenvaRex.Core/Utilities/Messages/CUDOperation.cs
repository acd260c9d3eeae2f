/*
 * Three-value enum naming the create, update and delete kinds of change.
 */
namespace RenvaRex.Core.Utilities.Messages;

public enum CUDOperation
{
    Create,
    Update,
    Delete
}

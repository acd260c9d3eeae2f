/*
 * Insert, update and delete are numbered 1 to 3, so default(ActionTypes), which is 0, matches none
 * of them.
 */
namespace RenvaRex.Core.Enums
{
    public enum ActionTypes
    {
        Insert = 1,
        Update = 2,
        Delete = 3
    }
}

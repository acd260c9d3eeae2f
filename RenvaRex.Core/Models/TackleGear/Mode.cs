/*
 * Gives the tackle gear Mode, either Default or Search.
 */
namespace RenvaRex.Core.Models.TackleGear;

public enum Mode
{
    Default,
    Search
}

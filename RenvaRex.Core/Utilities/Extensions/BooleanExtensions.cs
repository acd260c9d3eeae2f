/*
 * Maps a bool to an int: true gives 1 and false gives 0.
 */
namespace RenvaRex.Core.Utilities.Extensions;
public static class BooleanExtensions
{
    public static int ToInt(this bool value) => value ? 1 : 0;
}

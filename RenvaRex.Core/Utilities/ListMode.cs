/*
 * Picking modes NoPick, SinglePick and MultiPick, numbered 0 to 2.
 */
namespace RenvaRex.Core.Utilities
{
  public enum ListMode
  {
    NoPick,
    SinglePick,
    MultiPick
  }
}

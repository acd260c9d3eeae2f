/*
 * Marks a fragment with a settable flag that says whether it is closing.
 */
namespace RenvaRex.Droid.Common.UI
{
    public interface IReorderedFragment
    {
        bool IsClosing { get; set; }
    }
}

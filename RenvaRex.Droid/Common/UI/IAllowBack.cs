/*
 * Lets a screen report whether back navigation is currently allowed.
 */
namespace RenvaRex.Droid.Common.UI
{
    public interface IAllowBack
    {
        bool AllowBack { get; }
    }
}

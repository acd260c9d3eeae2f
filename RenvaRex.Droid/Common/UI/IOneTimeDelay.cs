/*
 * Exposes a settable integer delay under the name OneTimeDelay.
 */
namespace RenvaRex.Droid.Common.UI
{
    public interface IOneTimeDelay
    {
        int OneTimeDelay { get; set; }
    }
}

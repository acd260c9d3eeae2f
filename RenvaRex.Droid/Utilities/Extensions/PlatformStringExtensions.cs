/*
 * Looks up a drawable resource ID by name in the app's own package; GetIdentifier returns 0 when
 * no drawable has that name.
 */
using Android.App;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class PlatformStringExtensions
    {
        #region Public Static Methods

        public static int ToDrawableId(this string value)
        {
            return Application.Context.Resources.GetIdentifier(value, "drawable", Application.Context.PackageName);
        }

        #endregion
    }
}

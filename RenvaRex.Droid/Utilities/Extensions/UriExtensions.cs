/*
 * Reports whether a URI uses the content scheme, ignoring case; a URI with no scheme gives false.
 */
using System;
using Android.Net;
using Uri = Android.Net.Uri;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class UriExtensions
    {
        #region Public Static Methods

        public static bool IsContentMediaUri(this Uri uri)
        {
            return uri.Scheme?.Equals("content", StringComparison.InvariantCultureIgnoreCase) ?? false;
        }

        #endregion
    }
}

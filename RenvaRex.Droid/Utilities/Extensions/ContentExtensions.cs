/*
 * Parses an HTML string into styled text with Html.FromHtml, for display in text widgets.
 */
using Android.Text;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class ContentExtensions
    {
        #region Public Static Methods

        public static ISpanned ToSpanned(this string content)
        {
            return Html.FromHtml(content);
        }

        #endregion
    }
}

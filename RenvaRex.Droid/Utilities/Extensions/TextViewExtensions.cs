/*
 * Sets a text view's title: either the view name alone on one line, or the name with a smaller
 * date line beneath it.
 */
using System;
using Android.App;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using Java.Lang;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class TextViewExtensions
    {
        #region Public Static Methods

        public static void SetForecastTitle(this TextView textView, string viewName, string dateTimeText)
        {
            // Blank date text resets the line spacing to the default and forces single-line mode.
            if (string.IsNullOrWhiteSpace(dateTimeText))
            {
                textView.Text = viewName;
                textView.SetLineSpacing(0f, 1f);
                textView.SetSingleLine(true);
                return;
            }

            var text = viewName + "\n" + dateTimeText;

            var titleStyle = new SpannableString(text);
            var index = text.IndexOf('\n');
            // The span runs from the newline to the end, so the date line is drawn at 70% size.
            // The line spacing then adds 2 dp.
            titleStyle.SetSpan(new RelativeSizeSpan(0.7f), index, text.Length, 0);
            textView.TextFormatted = titleStyle;
            textView.SetLineSpacing(2.ToDIP(Application.Context.Resources), 1f);
            textView.SetSingleLine(false);
        }

        #endregion
    }
}

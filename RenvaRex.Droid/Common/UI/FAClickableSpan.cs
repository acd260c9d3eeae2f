/*
 * Clickable text spans that draw in a chosen link color and an optional typeface, without an
 * underline, and raise an event when clicked. The generic form hands a stored payload to its
 * handlers.
 */
using System;
using Android.Graphics;
using Android.Text.Style;
using Android.Views;

namespace RenvaRex.Droid.Common.UI
{
    public class FAClickableSpan : ClickableSpan
    {
        public event Action Click;

        public Typeface Typeface { get; set; }

        public Android.Graphics.Color LinkColor { get; set; }

        public FAClickableSpan(Android.Graphics.Color linkColor, Typeface typeface)
        {
            LinkColor = linkColor;
            Typeface = typeface;
        }

        public override void OnClick(View widget)
        {
            Click?.Invoke();
        }

        public override void UpdateDrawState(Android.Text.TextPaint ds)
        {
            ds.LinkColor = LinkColor;
            if (Typeface != null)
            {
                ds.SetTypeface(Typeface);
            }
            // Underline is turned off after the base call because ClickableSpan's own drawing step
            // turns it on.
            base.UpdateDrawState(ds);
            ds.UnderlineText = false;
        }
    }

    public class FAClickableSpan<T> : FAClickableSpan
    {
        public new event Action<T> Click;
        public T Payload { get; set; }
        public FAClickableSpan(Android.Graphics.Color linkColor, Typeface typeface, T payload)
            : base(linkColor, typeface)
        {
            Payload = payload;
        }

        /// <summary>
        /// Raises only the payload event, so handlers attached to the base Click are not invoked
        /// for this type.
        /// </summary>
        public override void OnClick(View widget)
        {
            Click?.Invoke(Payload);
        }
    }
}

/*
 * A Button that can shrink to an icon-only width. The two attribute-set constructors read
 * AlwaysCollapsed from the IconButton styleable. OnMeasure then keeps the normal height but
 * replaces the width with the padding-only width when AlwaysCollapsed is set, or when the measured
 * width is narrower than the padded text needs.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace RenvaRex.Droid.Controls.Inputs
{
    public class IconButton : Button
    {
        public bool AlwaysCollapsed { get; set; }

        public IconButton(Context context) : base(context)
        {
        }

        public IconButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ReadAttributes(attrs);
        }

        public IconButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            ReadAttributes(attrs);
        }

        private void ReadAttributes(IAttributeSet attrs)
        {
            var a = Context!.Theme!.ObtainStyledAttributes(attrs, Resource.Styleable.IconButton, 0, 0);
            // Reads index 0 of the styleable and falls back to false when the attribute is absent.
            AlwaysCollapsed = a!.GetBoolean(0, false);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Example: padding 56 + text 120 + padding 16 needs 192; a measured width of 150
            // collapses.
            if (AlwaysCollapsed || MeasuredWidth < GetIdealSize())
		    {
				SetMeasuredDimension (GetSizeForIconOnly (), MeasuredHeight);
            }
        }

        private float GetIdealSize()
        {
            // Measures the text as it is displayed after any transformation such as all-caps, not
            // the raw text.
            var formattedText = TransformationMethod?.GetTransformationFormatted(TextFormatted, this) ?? TextFormatted;
            var textWidth = Paint!.MeasureText(formattedText, 0, formattedText.Length());
            return TotalPaddingLeft + textWidth + TotalPaddingRight;
        }

        private int GetSizeForIconOnly()
        {
            // Total padding includes the compound drawables and their padding; with no text shown,
            // the icon-to-text gap is dropped.
            var w = TotalPaddingLeft + TotalPaddingRight - CompoundDrawablePadding;
            return (int)w;
        }
    }
}

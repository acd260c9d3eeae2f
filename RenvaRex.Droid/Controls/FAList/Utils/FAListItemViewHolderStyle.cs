/*
 * Holds look-and-size settings for one list item row: heights, line rules, a no-image placeholder,
 * image size and margin, and the action button's size, text and colours. All are plain settable
 * properties, and a few of them have defaults.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Droid.Controls.FAList.Utils
{
    public class FAListItemViewHolderStyle
    {
        public int DataItemHeight { get; set; } = 56;

        public int MaxLines { get; set; } = -1;

        /// <summary>
        /// The placeholder can come either from a resource id or from the builder function below.
        /// This class does not decide which one is used.
        /// </summary>
        public int? NoImagePlaceholderResId { get; set; }

        public System.Func<Drawable> NoImagePlaceholderBuilder { get; set; }

        public ImageStyle ImageStyle { get; set; }

        public int? AdItemHeight { get; set; }

        public bool IsSubtitleMultiline { get; set; }

        public bool IsTitleMultiline { get; set; }

        public float SubtitleLineSpacingExtra { get; set; }

        public int? ActionButtonMarginRight { get; set; }

        /// <summary>
        /// Unlike the nullable margin above it, the button width and height always have values: 92
        /// and 35 unless they are set.
        /// </summary>
        public int ActionButtonWidth { get; set; } = 92;

        public int ActionButtonHeight { get; set; } = 35;

        public float? ActionButtonTextSize { get; set; }

        public Drawable ActionButtonBackground { get; set; }

        public Color? ActionButtonFontColor { get; set; }

        public CommandStyle CommandStyle { get; set; }

        public int? ImageHeight { get; set; }

        public int? ImageWidth { get; set; }

        public int? ImageLeftMargin { get; set; }

        public bool HasAccessoryIcon { get; set; }
    }
}

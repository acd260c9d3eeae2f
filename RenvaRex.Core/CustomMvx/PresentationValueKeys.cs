using MvvmCross.ViewModels;

namespace RenvaRex.Core.CustomMvx
{
    /// <summary>
    /// Keys a view model puts in the presentation bundle of a navigation to ask the view to show
    /// itself as a bottom sheet. Values are strings, as MvxBundle holds them ("True").
    /// </summary>
    public static class PresentationValueKeys
    {
        public const string PRESENTATION_VALUE_BOTTOM_SHEET = "presentation_value_bottom_sheet";
        private const string PRESENTATION_VALUE_BOTTOM_SHEET_SIZE = "presentation_value_bottom_sheet_size";

        /// <summary>
        /// Each access gives a new bundle, so a caller may add to it.
        /// </summary>
        public static IMvxBundle BottomSheetBundle => CreateBottomSheetBundle(null);

        public static IMvxBundle HalfBottomSheetBundle => CreateBottomSheetBundle("half");

        public static IMvxBundle FullscreenBottomSheetBundle => CreateBottomSheetBundle("fullscreen");

        private static IMvxBundle CreateBottomSheetBundle(string size)
        {
            var values = new Dictionary<string, string> { { PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() } };
            if (size != null)
                values.Add(PRESENTATION_VALUE_BOTTOM_SHEET_SIZE, size);
            return new MvxBundle(values);
        }
    }
}

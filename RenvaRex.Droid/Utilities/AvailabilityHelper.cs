/*
 * Reports that unicode emojis can be shown only when the device runs API level 21 or later.
 */
using Android.OS;

namespace RenvaRex.Droid.Utilities;

public class AvailabilityHelper : RenvaRex.Core.Utilities.IAvailabilityHelper
 {
        public AvailabilityHelper()
        {
        }

        public bool CanShowUnicodeEmojis() => (int) Build.VERSION.SdkInt >= 21;
    }

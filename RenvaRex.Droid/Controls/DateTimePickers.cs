/*
 * Declares an empty internal class with only a parameterless constructor and no state.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Java.Lang.Reflect;

namespace RenvaRex.Droid.Controls
{
    internal class DateTimePickers
    {
        public DateTimePickers()
        {
        }
    }
}

/*
 * Three mask options numbered from one, so the default value zero matches none of them.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.Core.Widget;
using Android.Widget;
using RenvaRex.Core.Utilities;
using RenvaRex.Core;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Utilities
{
    public enum MaskType
    {
        None = 1,
        Clear = 2,
        Black = 3
    }
}

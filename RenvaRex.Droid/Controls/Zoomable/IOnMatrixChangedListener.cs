/*
 * Called with a RectF whenever the matrix changes.
 */
using Android.Graphics;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public interface IOnMatrixChangedListener
    {
        void OnMatrixChanged(RectF rect);
    }
}

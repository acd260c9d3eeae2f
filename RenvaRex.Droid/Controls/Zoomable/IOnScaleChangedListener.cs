/*
 * Reports a scale change with the zoomed state, the scale factor and the focus point.
 */
namespace RenvaRex.Droid.Controls.Zoomable
{
    public interface IOnScaleChangedListener
    {
        void OnScaleChange(bool isZoomed, float scaleFactor, float focusX, float focusY);
    }
}

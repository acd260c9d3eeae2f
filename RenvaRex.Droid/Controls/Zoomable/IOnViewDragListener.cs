/*
 * Receives drag movement as x and y deltas.
 */
namespace RenvaRex.Droid.Controls.Zoomable
{
    public interface IOnViewDragListener
    {
        void OnDrag(float dx, float dy);
    }
}

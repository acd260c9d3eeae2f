/*
 * Declares a compass renderer: given a frame and a heading in degrees, it reports degree lines,
 * degree labels and a marker through caller-supplied callbacks, with a settable degree range.
 */
using System;

namespace RenvaRex.Core.ViewModels.Maps.Utils.Sensors
{
    public interface ICompassDrawer
    {
        int RangeDegrees { get; set; }

        void Draw(
            CompassDrawer.Frame frame,
            float degrees,
            Action<int, float, float, float, CompassDrawer.Frame> drawDegreeLine,
            Action<int, float, float, CompassDrawer.Frame> drawDegreeText,
            Action<float, CompassDrawer.Frame> drawMarker);
    }
}

/*
 * Declares setting a compass heading, optionally animated, with a callback for updating the UI.
 */
using System;

namespace RenvaRex.Core.ViewModels.Maps.Utils.Sensors
{
    public interface ICompassEngine
    {
        void SetDegrees(float degrees, bool animated, Action<float> updateUI);
    }
}

/*
 * Adapts the shared map helper for Android by converting camera zoom levels to tile zoom levels.
 */
using System;

using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Utilities.Maps
{
    public class PlatformMapHelper : MapHelper
    {
        public PlatformMapHelper(IUnitConversionFactory unitConversionFactory, IPreferences preferences)
            : base(unitConversionFactory, preferences)
        {
        }

        /// <summary>
        /// Rounds down to a whole level, so camera zoom 12.7 uses level 12 tiles.
        /// </summary>
        public override float CameraZoomToTilesZoom(float zoom)
        {
            return (float)Math.Floor(zoom);
        }
    }
}

/*
 * Draws the row captions of the waves chart header: a caption appears for direction, period and
 * swell only when at least one forecast item has text for it, and each drawn caption moves the
 * next one down a row.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Droid.Utilities.Extensions;

namespace RenvaRex.Droid.Views.Forecast.Controls.Renderers
{
    public class ForecastWavesChartXAxisHeaderRenderer : IChartXAxisHeaderRenderer<WavesForecast>
    {
        public IList<WavesForecast> Data { get; set; }

        public void DrawHeader(Android.Graphics.Canvas canvas, int xOffset, int yOffset, Paint paint)
        {
            var context = Android.App.Application.Context;
            var yOffsetLine = 0;
            // Row spacing before conversion; with rows at 0, 1 and 2 the captions sit at 1, 15 and
            // 29.
            var yOffsetStep = 14;
            var xOffsetHeader = xOffset + 12;
            
            // Unlike the weather and wind headers, Data is read directly here, so nothing is drawn
            // until it has been set.
            if (Data == null)
                return;

            if (Data.Any(i => !string.IsNullOrEmpty(i.WavesDirection)))
            {
                // Only the row offset passes through ToDIP; yOffset is added unconverted, as
                // member access binds tighter than +.
                canvas.DrawText("DIR", xOffsetHeader.ToDIP(context.Resources), yOffset+1.ToDIP(context.Resources),
                    paint);
                yOffsetLine++;
            }

            if (Data.Any(i => !string.IsNullOrEmpty(i.PeriodText)))
            {
                canvas.DrawText("PER", xOffsetHeader.ToDIP(context.Resources), yOffset+(1+yOffsetStep*yOffsetLine).ToDIP(context.Resources),
                    paint);
                yOffsetLine++;
            }

            // No counter increment follows, since SWE is the last row.
            if (Data.Any(i => !string.IsNullOrEmpty(i.SwellHeightText)))
            {
                canvas.DrawText("SWE", xOffsetHeader.ToDIP(context.Resources), yOffset+(1+yOffsetStep*yOffsetLine).ToDIP(context.Resources),
                    paint);
            }
        }
    }
}

/*
 * Draws the direction and gust captions of the wind chart header, dropping a caption whose text is
 * empty in all items; with Data null both are drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Droid.Utilities.Extensions;

namespace RenvaRex.Droid.Views.Forecast.Controls.Renderers
{
    public class ForecastWindChartXAxisHeaderRenderer : IChartXAxisHeaderRenderer<WindForecast>
    {
        public IList<WindForecast> Data { get; set; }

        public void DrawHeader(Android.Graphics.Canvas canvas, int xOffset, int yOffset, Paint paint)
        {
            var context = Android.App.Application.Context;
            var yOffsetLine = 0;
            var yOffsetStep = 14;
            var xOffsetHeader = xOffset + 20;
            
            if (Data == null || Data.Any(i => !String.IsNullOrEmpty(i.WindDirection)))
            {
                canvas.DrawText("DIR", xOffsetHeader.ToDIP(context.Resources), yOffset+1.ToDIP(context.Resources),
                    paint);
                yOffsetLine++;
            }

            // GUST lands at row offset 15 when DIR was drawn and at 1 when it was not.
            if (Data == null || Data.Any(i => !String.IsNullOrEmpty(i.GustSpeedText)))
            {
                // Shifted 3 units left of the other caption, that is xOffset + 17 before ToDIP.
                canvas.DrawText("GUST", (xOffsetHeader - 3).ToDIP(context.Resources), yOffset+(1+yOffsetStep*yOffsetLine).ToDIP(context.Resources),
                    paint);
            }
        }
    }
}

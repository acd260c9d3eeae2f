/*
 * Draws the precipitation, humidity and pressure captions of the weather chart header, skipping
 * any whose text is empty in every item and closing up the rows behind it. With no Data set, all
 * three captions are drawn.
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
    public class ForecastWeatherChartXAxisHeaderRenderer : IChartXAxisHeaderRenderer<WeatherForecast>
    {
        public IList<WeatherForecast> Data { get; set; }

        public void DrawHeader(Android.Graphics.Canvas canvas, int xOffset, int yOffset, Android.Graphics.Paint paint)
        {
            var context = Android.App.Application.Context;
            var yOffsetLine = 0;
            var yOffsetStep = 14;
            var xOffsetHeader = xOffset + 14;
            
            // Rows begin 19 units below yOffset; for example, if humidity text is empty
            // everywhere, PRES takes the second row at 19 + 14 = 33.
            if (Data == null || Data.Any(i => !String.IsNullOrEmpty(i.PrecipitationText)))
            {
                canvas.DrawText("PREC", xOffsetHeader.ToDIP(context.Resources), yOffset+19.ToDIP(context.Resources),
                    paint);
                yOffsetLine++;
            }

            if (Data == null || Data.Any(i => !String.IsNullOrEmpty(i.HumidityText)))
            {
                // As in the first row, ToDIP converts only the parenthesised offset, not yOffset.
                canvas.DrawText("HUM", xOffsetHeader.ToDIP(context.Resources), yOffset+(19+yOffsetStep*yOffsetLine).ToDIP(context.Resources),
                    paint);
                yOffsetLine++;
            }

            if (Data == null || Data.Any(i => !String.IsNullOrEmpty(i.PressureText)))
            {
                canvas.DrawText("PRES", xOffsetHeader.ToDIP(context.Resources), yOffset+(19+yOffsetStep*yOffsetLine).ToDIP(context.Resources),
                    paint);
            }
        }
    }
}

using Android.Graphics;
using Java.Lang;
using System.Collections.Generic;

namespace RenvaRex.Droid.Views.Forecast.Controls.Renderers
{
    // Summary:
    //     Interface offering methods to extend the chart header
    public interface IChartXAxisHeaderRenderer
    {
        void DrawHeader(Canvas canvas, int xOffset, int yOffset, Paint paint);
    }
    /// <summary>
    /// Adds a typed Data list while remaining usable through the non-generic interface.
    /// </summary>
    public interface IChartXAxisHeaderRenderer<T> : IChartXAxisHeaderRenderer
    {

        IList<T> Data { get; set; }
    }
}

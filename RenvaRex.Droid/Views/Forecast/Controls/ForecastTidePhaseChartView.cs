/*
 * Shows tide forecasts as a filled line chart with one x unit between points and hour labels. Each
 * segment is coloured by whether the hour of the item before it falls in a major or minor activity
 * window. The chart layout comes entirely from the base class. Highlighting picks its data set
 * from the truncated x value.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Droid.Views.Forecast.Controls.Formatters;
using RenvaRex.Droid.Utilities.Extensions;
using MikePhil.Charting.Animation;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using MikePhil.Charting.Interfaces.Datasets;

namespace RenvaRex.Droid.Views.Forecast.Controls
{
    public class ForecastTidePhaseChartView : ForecastFilledLineChartView<TideForecast>
    {
        public ForecastTidePhaseChartView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ForecastTidePhaseChartView(Context context) : base(context)
        {
        }

        public ForecastTidePhaseChartView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ForecastTidePhaseChartView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Each forecast point sits one x unit after the previous one.
        /// </summary>
        protected override float XAxisDataStep => 1f;

        protected override ForecastChartXAxisBaseValueFormatter<TideForecast> CreateXAxisValueFormatter()
        {
            return new ChartAxisHourValueFormatter<TideForecast>();
        }

        /// <summary>
        /// The colour depends only on prevItem. Its hour is checked against two major and two minor
        /// start/end pairs, using the same helper as the fish chart.
        /// </summary>
        protected override Color GetColor(TideForecast prevItem, TideForecast currentItem)
        {
            var isMajorDateTime = _forecastHelper.IsHourOfFishActivity(prevItem.DateTime.DateTime,
                prevItem.MajorActivityFirstStart, prevItem.MajorActivityFirstEnd, prevItem.MajorActivitySecondStart,
                prevItem.MajorActivitySecondEnd);

            var isMinorDateTime = _forecastHelper.IsHourOfFishActivity(prevItem.DateTime.DateTime,
                prevItem.MinorActivityFirstStart, prevItem.MinorActivityFirstEnd, prevItem.MinorActivitySecondStart,
                prevItem.MinorActivitySecondEnd);

            // If either check succeeds the first fixed colour is used; otherwise the second.
            return isMajorDateTime || isMinorDateTime ? Color.Rgb(13, 168, 83) : Color.Rgb(165, 43, 38);
        }

        protected override void HighlightValue(double x, double y)
        {
            // For example, x = 7.6 truncates to 7 and highlights the data set keyed 7. A missing
            // key makes the dictionary lookup throw.
            _chart.HighlightValue((float)x, (float)y, _setDictionary[(int)x]);
        }
    }
}

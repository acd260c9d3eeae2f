/*
 * Shows fish forecasts as a filled line chart with one x unit between points and hour labels on
 * the x axis. Each segment is coloured from the activity windows of the item before it. It also
 * sets fixed padding around the plot. Highlighting uses the x value to look up which data set to
 * highlight.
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
using MikePhil.Charting.Charts;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using MikePhil.Charting.Interfaces.Datasets;

namespace RenvaRex.Droid.Views.Forecast.Controls
{
    public class ForecastFishChartView : ForecastFilledLineChartView<FishForecast>
    {
        public ForecastFishChartView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ForecastFishChartView(Context context) : base(context)
        {
        }

        public ForecastFishChartView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ForecastFishChartView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }
        
        /// <summary>
        /// Consecutive forecast points sit one x unit apart.
        /// </summary>
        protected override float XAxisDataStep => 1f;

        protected override ForecastChartXAxisBaseValueFormatter<FishForecast> CreateXAxisValueFormatter()
        {
            return new ChartAxisHourValueFormatter<FishForecast>();
        }

        /// <summary>
        /// Only prevItem decides the colour. Its hour is tested against both major activity windows
        /// and both minor activity windows.
        /// </summary>
        protected override Color GetColor(FishForecast prevItem, FishForecast currentItem)
        {
            var isMajorDateTime = _forecastHelper.IsHourOfFishActivity(prevItem.DateTime.DateTime,
                prevItem.MajorActivityFirstStart, prevItem.MajorActivityFirstEnd, prevItem.MajorActivitySecondStart,
                prevItem.MajorActivitySecondEnd);

            var isMinorDateTime = _forecastHelper.IsHourOfFishActivity(prevItem.DateTime.DateTime,
                prevItem.MinorActivityFirstStart, prevItem.MinorActivityFirstEnd, prevItem.MinorActivitySecondStart,
                prevItem.MinorActivitySecondEnd);

            // A match in any of the four windows gives the first fixed colour; no match gives the
            // second.
            return isMajorDateTime || isMinorDateTime ? Color.Rgb(13, 168, 83) : Color.Rgb(165, 43, 38);
        }

        protected override void CustomizeChartUI()
        {
            // Because the base setup runs first, the offsets below are the last ones applied.
            base.CustomizeChartUI();
            
            // Left, top, right and bottom offsets, given in dp and converted to pixels for the
            // current screen density.
            _chart.SetViewPortOffsets(
                53.Dp2Pixel(),
                7.Dp2Pixel(),
                10.Dp2Pixel(),
                17.Dp2Pixel()
            );
        }

        protected override void HighlightValue(double x, double y)
        {
            // Casting to int truncates, so x = 4.9 selects the data set stored under key 4. The
            // key must exist in _setDictionary, or the lookup throws.
            _chart.HighlightValue((float)x, (float)y, _setDictionary[(int)x]);
        }
    }
}

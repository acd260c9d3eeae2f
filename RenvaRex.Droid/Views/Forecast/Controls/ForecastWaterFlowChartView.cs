/*
 * Draws a water-flow forecast as a line chart, with optional yellow "Action" and brown "Low"
 * flood-stage limit lines on the left axis. Setting either flood-stage property builds a styled
 * line and swaps it onto the axis. When data arrives, OnDataSet fits the left-axis range around
 * the data extremes and each set stage, then places each stage label above or below its line by
 * comparing it with the data average. Selecting a forecast condition centres the view on that
 * condition's hour and value, but only while Data is non-null.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Droid.Views.Forecast.Controls.Formatters;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Droid.Views.Forecast.Controls
{
    public class ForecastWaterFlowChartView : ForecastLineChartView<WaterFlowForecast>
    {
        /// <summary>
        /// Flood-stage lines on the chart. Each one is non-null once its property has had a
        /// non-default value, and OnDataSet relies on that before it sets LabelPosition.
        /// </summary>
        LimitLine _limitLineLow;
        LimitLine _limitLineAction;

        /// <summary>
        /// Both stages start as FloodStageRegister.Default, which the code treats as "not set": no
        /// line is drawn and no value enters the axis range.
        /// </summary>
        FloodStageRegister _floodStageAction;
        FloodStageRegister _floodStageLow;

        public ForecastWaterFlowChartView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) => Init();
        public ForecastWaterFlowChartView(Context context) : base(context) => Init();
        public ForecastWaterFlowChartView(Context context, IAttributeSet attrs) : base(context, attrs) => Init();
        public ForecastWaterFlowChartView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) => Init();

        /// <summary>
        /// Detaching before attaching keeps the handler attached once even if Init runs again on
        /// the same instance. Removing a handler that was never added does nothing.
        /// </summary>
        private void Init()
        {
            //Cleanup
            ForecastConditionSelected -= WaterLevelConditionSelected;

            //Event Handlers
            ForecastConditionSelected += WaterLevelConditionSelected;

            _floodStageAction = _floodStageLow = FloodStageRegister.Default;
        }

        public FloodStageRegister FloodStageAction
        {
            get => _floodStageAction;
            set
            {
                _floodStageAction = value;

                // Only a non-default stage draws a line. The label shows at most two decimals, so
                // a value of 3.456 reads "Action: 3.46" followed by the unit.
                if (_floodStageAction != FloodStageRegister.Default)
                {
                    // The earlier line is removed before the new one is added to the left axis.
                    if (_limitLineAction != null)
                        _chart.AxisLeft.RemoveLimitLine(_limitLineAction);
                    _limitLineAction = CreateStyledLimitLine((float)_floodStageAction.Value, $"Action: {_floodStageAction.Value:0.##} {_floodStageAction.UnitOfMeasure}", withColor: Color.Yellow);
                    _chart.AxisLeft.AddLimitLine(_limitLineAction);
                }
            }
        }
        public FloodStageRegister FloodStageLow
        {
            get => _floodStageLow;
            set
            {
                _floodStageLow = value;

                if (_floodStageLow != FloodStageRegister.Default)
                {
                    // Uses the same remove-then-add order as the action setter, so only one Low
                    // line stays on the axis.
                    if (_limitLineLow != null)
                        _chart.AxisLeft.RemoveLimitLine(_limitLineLow);
                    _limitLineLow = CreateStyledLimitLine((float)_floodStageLow.Value, $"Low: {_floodStageLow.Value:0.##} {_floodStageLow.UnitOfMeasure}", withColor: Color.Brown);
                    _chart.AxisLeft.AddLimitLine(_limitLineLow);
                }
            }
        }

        private void WaterLevelConditionSelected(IForecastCondition selectedCondition)
        {
            if (Data == null)
                return;

            ConditionSelected(selectedCondition);
        }

        private LimitLine CreateStyledLimitLine(float value, string text, Color withColor = default)
        {
            LimitLine waterNormalLevel = new LimitLine(value, text)
            {
                LineWidth = 2f,
                TextSize = 10f,
                LineColor = (int)withColor
            };
            return waterNormalLevel;
        }

        protected override ForecastChartXAxisBaseValueFormatter<WaterFlowForecast> CreateXAxisValueFormatter() => new ChartAxisHourValueFormatter<WaterFlowForecast>();

        /// <summary>
        /// The as-cast gives null for any condition that is not a WaterFlowForecast, and reading
        /// ConditionValue from that null fails. Callers must pass only that type.
        /// </summary>
        protected override double? GetValueFromForecastCondition(IForecastCondition forecastCondition) => (forecastCondition as WaterFlowForecast).ConditionValue;

        /// <summary>
        /// Centres the viewport on x = the condition's hour of day (0–23) and y = its value on the
        /// left axis. ConditionValue must have a value, because .Value on an empty nullable throws
        /// InvalidOperationException.
        /// </summary>
        public void ConditionSelected(IForecastCondition selectedCondition)
        {
            var xy = selectedCondition.DateTime.Hour;
            float yX = (float)selectedCondition.ConditionValue.Value;

            _chart.CenterViewTo(xy, yX, YAxis.AxisDependency.Left);
        }

        protected override void OnDataSet()
        {
            // Base handling runs first here; the axis range and label positions are adjusted after
            // it.
            base.OnDataSet();

            if (_data != null && _data.Count > 0)
            {
                // The y-axis unit is read from the first forecast's text alone.
                _yAxisValueFormatter.Unit = _unitHelper.GetUnit(_data.First().ConditionValueText);
                var minMaxNormalAndFloodValues = MinMaxNormalAndFloodValues();
                // Average skips null values and returns null when every value is null. A null
                // average sends every stage label to LeftTop below.
                double? average = _data.Average(f => f.ConditionValue);
                //Range
                double maxLeft = minMaxNormalAndFloodValues.DefaultIfEmpty().Max() + 0.1 * (minMaxNormalAndFloodValues.DefaultIfEmpty().Max() - minMaxNormalAndFloodValues.DefaultIfEmpty().Min());
                // Both bounds pad the spread of the collected values by 10% on each side. Data
                // from 2 to 8 with Low 1 and Action 10 gives 10 + 0.9 = 10.9 and 1 − 0.9 = 0.1. An
                // empty list becomes {0}, so both bounds are 0.
                double minLeft = minMaxNormalAndFloodValues.DefaultIfEmpty().Min() - 0.1 * (minMaxNormalAndFloodValues.DefaultIfEmpty().Max() - minMaxNormalAndFloodValues.DefaultIfEmpty().Min());

                // Equal bounds come from an empty list or from values that are all the same, such
                // as all 5. In that case the axis limits stay as they were instead of collapsing
                // to a zero-height range.
                if (maxLeft != minLeft)
                {
                    _chart.AxisLeft.AxisMaximum = (float)maxLeft;
                    _chart.AxisLeft.AxisMinimum = (float)minLeft;
                }

                // A stage above the average gets its label under the line (LeftBottom), and any
                // other stage gets it over the line (LeftTop). With average 4, Action 10 goes
                // LeftBottom and Low 1 goes LeftTop.
                if (FloodStageLow != FloodStageRegister.Default)
                    _limitLineLow.LabelPosition = FloodStageLow.Value > average.GetValueOrDefault() && average.HasValue ? LimitLine.LimitLabelPosition.LeftBottom : LimitLine.LimitLabelPosition.LeftTop;

                if (FloodStageAction != FloodStageRegister.Default)
                    _limitLineAction.LabelPosition = FloodStageAction.Value > average.GetValueOrDefault() && average.HasValue ? LimitLine.LimitLabelPosition.LeftBottom : LimitLine.LimitLabelPosition.LeftTop;
            }
        }

        /// <summary>
        /// Data maximum and minimum, when any value is present, plus each flood stage that is set.
        /// </summary>
        private List<double> MinMaxNormalAndFloodValues()
        {
            List<double> _minMaxNormalAndFloodValues = new List<double>();
            // The Any guard is needed because Max and Min throw on an empty sequence. When no
            // forecast has a value, only the set stages are returned.
            if (_data.Any(f => f.ConditionValue.HasValue))
            {
                _minMaxNormalAndFloodValues.Add(_data.Where(f => f.ConditionValue.HasValue).Max(f => f.ConditionValue.Value));
                _minMaxNormalAndFloodValues.Add(_data.Where(f => f.ConditionValue.HasValue).Min(f => f.ConditionValue.Value));
            }

            if (FloodStageLow != FloodStageRegister.Default)
                _minMaxNormalAndFloodValues.Add(FloodStageLow.Value);

            if (FloodStageAction != FloodStageRegister.Default)
                _minMaxNormalAndFloodValues.Add(FloodStageAction.Value);

            return _minMaxNormalAndFloodValues;
        }
    }
}

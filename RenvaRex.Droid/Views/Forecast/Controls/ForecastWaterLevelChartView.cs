/*
 * Draws a water-level forecast as a line chart with up to three left-axis limit lines: a red
 * normal level, a yellow Action stage and a brown Low stage. Each setter builds a styled line, and
 * ReplaceLimitLine swaps it in for the previous one. The normal-level line appears only once both
 * a level and a non-blank unit are present, and they can be set in either order. OnDataSet fits
 * the left axis around the data extremes and every reference value, positions each label against
 * the data average, and calls the base handling last. Selecting a condition centres the view on it
 * while Data is non-null.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using RenvaRex.Droid.Views.Forecast.Controls.Formatters;
using RenvaRex.Core.Models.Forecast;
using MikePhil.Charting.Components;
using MikePhil.Charting.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Droid.Views.Forecast.Controls
{
    public class ForecastWaterLevelChartView : ForecastLineChartView<WaterLevelForecast>
    {
        /// <summary>
        /// Each line field is null until its first line is drawn. The normal-level field stays null
        /// while either the level or the unit is missing.
        /// </summary>
        LimitLine _limitLineWaterNormalLevel;
        LimitLine _limitLineLow;
        LimitLine _limitLineAction;

        FloodStageRegister _floodStageAction;
        FloodStageRegister _floodStageLow;
        /// <summary>
        /// Level and unit are stored separately. Both setters ignore null, so once a value is set,
        /// neither can be cleared back to null.
        /// </summary>
        float? _normalLevel;
        string _normalLevelUnitOfMeasure;

        public ForecastWaterLevelChartView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) => Init();
        public ForecastWaterLevelChartView(Context context) : base(context) => Init();
        public ForecastWaterLevelChartView(Context context, IAttributeSet attrs) : base(context, attrs) => Init();
        public ForecastWaterLevelChartView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) => Init();

        /// <summary>
        /// Detaching first keeps the selection handler attached once even if Init runs again on the
        /// same instance.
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

                // Only a non-default stage builds a line. The swap runs before the field is
                // overwritten, so the old line can still be found and removed.
                if (_floodStageAction != FloodStageRegister.Default)
                {
                    var action = CreateStyledLimitLine((float)_floodStageAction.Value, $"Action: {_floodStageAction.Value:0.##} {_floodStageAction.UnitOfMeasure}", withColor: Color.Yellow);

                    ReplaceLimitLine(action, _limitLineAction);
                    _limitLineAction = action;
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
                    var floodStageLow = CreateStyledLimitLine((float)_floodStageLow.Value, $"Low: {_floodStageLow.Value:0.##} {_floodStageLow.UnitOfMeasure}", withColor: Color.Brown);

                    ReplaceLimitLine(floodStageLow, _limitLineLow);
                    _limitLineLow = floodStageLow;
                }
            }
        }

        /// <summary>
        /// A null assignment is ignored, which keeps any earlier level and its line.
        /// </summary>
        public float? NormalLevel
        {
            get => _normalLevel;
            set
            {
                if (!value.HasValue)
                    return;

                _normalLevel = value;
                CreateNormalLevelLimitLine();
            }
        }

        public string NormalLevelUnitOfMeasure
        {
            get => _normalLevelUnitOfMeasure;
            set
            {
                if (value == null)
                    return;

                _normalLevelUnitOfMeasure = value;
                CreateNormalLevelLimitLine();
            }
        }

        /// <summary>
        /// Both setters call this method. Setting level 3.2 alone draws nothing; once a unit is
        /// set, the label reads "Normal Level: 3.2" followed by the unit.
        /// </summary>
        private void CreateNormalLevelLimitLine()
        {
            if (NormalLevel.HasValue && !string.IsNullOrWhiteSpace(NormalLevelUnitOfMeasure))
            {
                var waterNormalLevel = CreateStyledLimitLine((float)NormalLevel.Value, $"Normal Level: {NormalLevel:0.##} {NormalLevelUnitOfMeasure}", withColor: Color.Red);

                ReplaceLimitLine(waterNormalLevel, _limitLineWaterNormalLevel);
                _limitLineWaterNormalLevel = waterNormalLevel;
            }
        }

        /// <summary>
        /// Removes the previous line when there is one, then adds the new line to the left axis.
        /// Callers store newLimitLine in their field afterwards, so each field always names the
        /// line currently shown.
        /// </summary>
        private void ReplaceLimitLine(LimitLine newLimitLine, LimitLine oldLimitLine)
        {
            if (oldLimitLine != null)
            {
                _chart.AxisLeft.RemoveLimitLine(oldLimitLine);
            }
            _chart.AxisLeft.AddLimitLine(newLimitLine);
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

        private void WaterLevelConditionSelected(IForecastCondition selectedCondition)
        {
            if (Data == null)
                return;

            ConditionSelected(selectedCondition);
        }

        protected override ForecastChartXAxisBaseValueFormatter<WaterLevelForecast> CreateXAxisValueFormatter() => new ChartAxisHourValueFormatter<WaterLevelForecast>();

        /// <summary>
        /// Centres the viewport on x = the condition's hour of day (0–23) and y = its value on the
        /// left axis. ConditionValue must have a value, because .Value on an empty nullable throws.
        /// </summary>
        public void ConditionSelected(IForecastCondition selectedCondition)
        {
            var xy = selectedCondition.DateTime.Hour;
            float yX = (float)selectedCondition.ConditionValue.Value;

            _chart.CenterViewTo(xy, yX, YAxis.AxisDependency.Left);
        }

        protected override void OnDataSet()
        {
            // Null data and empty data both skip the range and label work, and base.OnDataSet
            // still runs at the end.
            if (_data?.Any() == true)
            {
                var minMaxNormalAndFloodValues = MinMaxNormalAndFloodValues();
                // Null values are skipped. If every value is null, the average is null and every
                // label falls to LeftTop.
                double? average = _data.Average(f => f.ConditionValue);
                //Range
                double maxLeft = minMaxNormalAndFloodValues.DefaultIfEmpty().Max() + 0.1 * (minMaxNormalAndFloodValues.DefaultIfEmpty().Max() - minMaxNormalAndFloodValues.DefaultIfEmpty().Min());
                // Pads the spread by 10% on each side. Data from 3 to 6 with normal level 4 gives
                // the list {6, 3, 4}, a span of 3, and bounds 6.3 and 2.7. An empty list becomes
                // {0}, so both bounds are 0.
                double minLeft = minMaxNormalAndFloodValues.DefaultIfEmpty().Min() - 0.1 * (minMaxNormalAndFloodValues.DefaultIfEmpty().Max() - minMaxNormalAndFloodValues.DefaultIfEmpty().Min());

                // Equal bounds, from an empty list or from identical values, leave the earlier
                // axis limits in place.
                if (maxLeft != minLeft)
                {
                    _chart.AxisLeft.AxisMaximum = (float)maxLeft;
                    _chart.AxisLeft.AxisMinimum = (float)minLeft;
                }

                // The extra null check is needed because a level set without a unit has no line.
                // Labels above the average go LeftBottom, and the rest go LeftTop.
                if (_normalLevel.HasValue && _limitLineWaterNormalLevel != null)
                    _limitLineWaterNormalLevel.LabelPosition = _normalLevel.Value > average.GetValueOrDefault() && average.HasValue ? LimitLine.LimitLabelPosition.LeftBottom : LimitLine.LimitLabelPosition.LeftTop;

                if (FloodStageLow != FloodStageRegister.Default)
                    _limitLineLow.LabelPosition = FloodStageLow.Value > average.GetValueOrDefault() && average.HasValue ? LimitLine.LimitLabelPosition.LeftBottom : LimitLine.LimitLabelPosition.LeftTop;

                if (FloodStageAction != FloodStageRegister.Default)
                    _limitLineAction.LabelPosition = FloodStageAction.Value > average.GetValueOrDefault() && average.HasValue ? LimitLine.LimitLabelPosition.LeftBottom : LimitLine.LimitLabelPosition.LeftTop;
            }

            // Unlike the flow chart view, the base handling runs after the axis range and label
            // positions are set.
            base.OnDataSet();
        }

        /// <summary>
        /// Returns the data maximum and minimum, when any value is present, plus every reference value that is set, so the
        /// padded range always shows all lines.
        /// </summary>
        private List<double> MinMaxNormalAndFloodValues()
        {
            List<double> _minMaxNormalAndFloodValues = new List<double>();
            // The guard keeps Max and Min away from an empty sequence, which would throw. The
            // normal level is added whenever it has a value, even while no line is drawn for it
            // because the unit is missing.
            if (_data.Any(f => f.ConditionValue.HasValue))
            {
                _minMaxNormalAndFloodValues.Add(_data.Where(f => f.ConditionValue.HasValue).Max(f => f.ConditionValue.Value));
                _minMaxNormalAndFloodValues.Add(_data.Where(f => f.ConditionValue.HasValue).Min(f => f.ConditionValue.Value));
            }

            if (_normalLevel.HasValue)
                _minMaxNormalAndFloodValues.Add(_normalLevel.Value);

            if (FloodStageLow != FloodStageRegister.Default)
                _minMaxNormalAndFloodValues.Add(FloodStageLow.Value);

            if (FloodStageAction != FloodStageRegister.Default)
                _minMaxNormalAndFloodValues.Add(FloodStageAction.Value);

            return _minMaxNormalAndFloodValues;
        }
    }
}

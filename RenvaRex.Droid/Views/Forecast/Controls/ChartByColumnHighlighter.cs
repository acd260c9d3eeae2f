/*
 * Picks a single chart entry for a touch by treating each column as centred on its data point.
 * GetHighlightForX shifts the touched x by half the step, then asks the base highlighter for
 * candidates; BuildHighlights forces those candidates to round down. The first candidate in the
 * same whole-number column as the shifted x is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.Runtime;
using Java.Lang;
using MikePhil.Charting.Animation;
using MikePhil.Charting.Charts;
using MikePhil.Charting.Data;
using MikePhil.Charting.Highlight;
using MikePhil.Charting.Interfaces.Datasets;
using MikePhil.Charting.Utils;

namespace RenvaRex.Droid.Views.Forecast.Controls
{
    public class ChartByColumnHighlighter : ChartHighlighter
    {
        private readonly float _xAxisHalfDataStep;

        public ChartByColumnHighlighter(Java.Lang.Object chart, float xAxisDataStep) : base(chart)
        {
            // With a zero step there is no shift, so touches snap to the entry at or below the
            // touched x.
            _xAxisHalfDataStep = xAxisDataStep == 0f ? 0f : xAxisDataStep / 2f;
        }

        protected ChartByColumnHighlighter(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override Highlight GetHighlightForX(float xVal, float x, float y)
        {
            // With a step of 1, a touch at 2.7 becomes 3.2, so any touch from 2.5 up to 3.5 maps
            // to column 3.
            xVal += _xAxisHalfDataStep;

            var closestValues = GetHighlightsAtXValue(xVal, x, y);
            if (closestValues != null && !closestValues.Any()) return null;

            double leftAdd = System.Math.Floor(xVal);
            foreach (var highlight in closestValues)
            {
                // Only a candidate whose x floors to the same integer as the shifted touch counts;
                // otherwise null means nothing is highlighted.
                if (System.Math.Floor(highlight.GetX()) == leftAdd) return highlight;
            }

            return null;
        }

        protected override IList<Highlight> BuildHighlights(IDataSet set, int dataSetIndex, float xVal,
            DataSet.Rounding rounding)
        {
            // Rounding down makes each candidate the entry at or below the shifted x, never the
            // next one above it.
            return base.BuildHighlights(set, dataSetIndex, xVal, DataSet.Rounding.Down);
        }
    }
}

// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Formatter.ValueFormatter, the text of a chart value.
using System.Globalization;

namespace MikePhil.Charting.Formatter;

public abstract class ValueFormatter : Java.Lang.Object
{
    public virtual string GetFormattedValue(float value) => value.ToString(CultureInfo.InvariantCulture);
}

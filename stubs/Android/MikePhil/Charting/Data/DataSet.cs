// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Data.DataSet, a series of chart entries.

namespace MikePhil.Charting.Data;

public abstract partial class DataSet : Java.Lang.Object
{
}

// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Data.DataSet.Rounding, which entry a lookup between two entries takes.

namespace MikePhil.Charting.Data;

public abstract partial class DataSet
{
    public enum Rounding
    {
        Up,
        Down,
        Closest,
    }
}

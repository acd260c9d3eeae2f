// Stand-in for MPAndroidChart (no Android workload here): MikePhil.Charting.Interfaces.Datasets.IDataSet, what the chart reads from a series.

namespace MikePhil.Charting.Interfaces.Datasets;

public interface IDataSet
{
}

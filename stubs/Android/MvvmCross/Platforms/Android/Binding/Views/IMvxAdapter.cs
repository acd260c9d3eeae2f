// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAdapter, a list adapter over a bound ItemsSource.
using System.Collections;
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Views;

public interface IMvxAdapter : IListAdapter
{
    IEnumerable ItemsSource { get; set; }

    int ItemTemplateId { get; set; }

    int GetPosition(object value);

    object GetRawItem(int position);
}

// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxListItemView, a list row made from a template.
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding.Views;

public interface IMvxListItemView
{
    int TemplateId { get; }

    View Content { get; set; }
}

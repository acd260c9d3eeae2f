// Stand-in for Mono.Android (no Android workload here): Android.Views.View.IOnApplyWindowInsetsListener.
using Android.Runtime;

namespace Android.Views;

public partial class View
{
    public interface IOnApplyWindowInsetsListener : IJavaObject
    {
        WindowInsets OnApplyWindowInsets(View v, WindowInsets insets);
    }
}

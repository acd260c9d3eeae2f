// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxLayoutInflaterHolder, what hands a binding context its LayoutInflater (an MvvmCross activity).
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding.Views;

public interface IMvxLayoutInflaterHolder
{
    LayoutInflater LayoutInflater { get; }
}

// Stand-in for MvvmCross's Android platform (no Android workload here): MvxSimpleLayoutInflaterHolder, a holder around a given LayoutInflater.
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding.Views;

public class MvxSimpleLayoutInflaterHolder : IMvxLayoutInflaterHolder
{
    public MvxSimpleLayoutInflaterHolder(LayoutInflater layoutInflater)
    {
        LayoutInflater = layoutInflater;
    }

    public LayoutInflater LayoutInflater { get; }
}

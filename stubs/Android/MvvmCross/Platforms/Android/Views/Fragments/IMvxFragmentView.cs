// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxFragmentView, an MvvmCross fragment.
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments;

public interface IMvxFragmentView : IMvxBindingContextOwner
{
    object DataContext { get; set; }

    IMvxViewModel ViewModel { get; set; }

    string UniqueImmutableCacheTag { get; }
}

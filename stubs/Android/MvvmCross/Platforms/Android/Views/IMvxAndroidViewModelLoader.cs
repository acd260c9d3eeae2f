// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAndroidViewModelLoader, which gives an activity the view model its intent was started for.
using Android.Content;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views;

public interface IMvxAndroidViewModelLoader
{
    IMvxViewModel Load(Intent intent, IMvxBundle savedState);

    IMvxViewModel Load(Intent intent, IMvxBundle savedState, Type viewModelTypeHint);
}

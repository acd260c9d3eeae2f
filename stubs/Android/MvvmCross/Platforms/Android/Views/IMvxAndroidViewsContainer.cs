// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAndroidViewsContainer.
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views;

public interface IMvxAndroidViewsContainer : IMvxViewsContainer, IMvxAndroidViewModelLoader, IMvxAndroidViewModelRequestTranslator
{
}

// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAndroidViewModelRequestTranslator, which turns a view model request into the intent that starts its activity.
using Android.Content;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views;

public interface IMvxAndroidViewModelRequestTranslator
{
    Intent GetIntentFor(MvxViewModelRequest request);

    (Intent intent, int key) GetIntentWithKeyFor(IMvxViewModel existingViewModelToUse, MvxViewModelRequest request);

    void RemoveSubViewModelWithKey(int key);
}

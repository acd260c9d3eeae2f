// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAppResourceTypeFinder, which names the app's Resource class.
namespace MvvmCross.Platforms.Android.Binding.ResourceHelpers;

public interface IMvxAppResourceTypeFinder
{
    Type Find();
}

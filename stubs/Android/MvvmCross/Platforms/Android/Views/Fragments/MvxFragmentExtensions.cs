// Stand-in for MvvmCross's Android platform (no Android workload here): the binding context and view model steps an MvvmCross fragment takes in its lifecycle.
using Android.Content;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments;

public static class MvxFragmentExtensions
{
    /// <summary>
    /// Gives the fragment's Android binding context an inflater: the inflater passed in.
    /// </summary>
    public static void EnsureBindingContextIsSet(this IMvxFragmentView fragment, LayoutInflater inflater)
    {
        if (fragment.BindingContext is IMvxAndroidBindingContext androidContext)
        {
            if (androidContext.LayoutInflaterHolder == null && inflater != null)
            {
                androidContext.LayoutInflaterHolder = new MvxSimpleLayoutInflaterHolder(inflater);
            }
        }
        else
        {
            fragment.BindingContext = new MvxAndroidBindingContext(null, new MvxSimpleLayoutInflaterHolder(inflater), fragment.DataContext);
        }
    }

    /// <summary>
    /// On attach the binding context inflates with the host activity's inflater.
    /// </summary>
    internal static void OnAttached(IMvxFragmentView fragment, Context context)
    {
        if (fragment.BindingContext is IMvxAndroidBindingContext androidContext && context is IMvxLayoutInflaterHolder holder)
        {
            androidContext.LayoutInflaterHolder = holder;
        }
    }

    /// <summary>
    /// A fragment created without a view model gets one of its own view model type from IMvxViewModelLoader.
    /// </summary>
    internal static void OnCreated(IMvxFragmentView fragment)
    {
        if (fragment.ViewModel == null && Mvx.IoCProvider != null)
        {
            var viewModelType = MvxAndroidViewsContainer.FindViewModelType(fragment.GetType());
            if (viewModelType != null && Mvx.IoCProvider.TryResolve(out IMvxViewModelLoader loader))
            {
                fragment.ViewModel = loader.LoadViewModel(new MvxViewModelRequest(viewModelType), null);
            }
        }

        fragment.ViewModel?.ViewCreated();
    }
}

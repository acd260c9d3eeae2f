// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidViewPresenter, which shows a view model's view as an activity (through the stand-in activity host), a fragment in a host activity or a dialog fragment, keeps a record of what it showed, and closes it again.
using Android.App;
using Android.Content;
using AndroidX.Fragment.App;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Presenters;

/// <summary>
/// Show finds the view type (IMvxViewsContainer) and its presentation attribute (without one:
/// an activity, or a fragment in the top activity). An activity is started with the intent of
/// IMvxAndroidViewModelRequestTranslator, which hands it the request's view model. A fragment
/// gets the view model and is put in FragmentContentId of its host activity (shown first when
/// the top activity is not of ActivityHostViewModelType) with Replace, on the back stack when
/// AddToBackStack. A dialog fragment is shown on the host's fragment manager. Close finishes the
/// activity, dismisses the dialog, or pops (or removes) the fragment of the view model.
/// CurrentViewModel/CurrentViewType/CurrentView tell what was shown last and is still shown.
/// A view model whose view is not in this build (the app's Android part holds only some of its
/// views) is shown without one: it goes through its view lifecycle (created, appearing, appeared;
/// on Close disappearing, disappeared, destroyed) and CurrentViewType is null.
/// ChangePresentation hands a hint to the handler added for its type (AddPresentationHintHandler)
/// and answers false to any other hint.
/// </summary>
public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
{
    private readonly List<(IMvxViewModel ViewModel, Type ViewType, Java.Lang.Object View)> _shown = new();
    private readonly Dictionary<Type, Func<MvxPresentationHint, Task<bool>>> _hintHandlers = new();

    public MvxAndroidViewPresenter()
    {
    }

    public IMvxViewModel CurrentViewModel => Live().LastOrDefault().ViewModel;

    public Type CurrentViewType => Live().LastOrDefault().ViewType;

    /// <summary>
    /// The activity or fragment shown last that is still shown.
    /// </summary>
    public object CurrentView => Live().LastOrDefault().View;

    /// <summary>
    /// What is shown, oldest first.
    /// </summary>
    public IReadOnlyList<(IMvxViewModel ViewModel, Type ViewType)> ShownViews => Live().Select(s => (s.ViewModel, s.ViewType)).ToList();

    protected virtual Activity CurrentActivity
    {
        get
        {
            IMvxAndroidCurrentTopActivity top = null;
            return Mvx.IoCProvider?.TryResolve(out top) == true && top.Activity is { IsDestroyed: false } activity ? activity : ActivityHost.Top;
        }
    }

    public virtual Task<bool> Show(MvxViewModelRequest request)
    {
        var viewType = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(request.ViewModelType);
        if (viewType == null)
        {
            return Task.FromResult(ShowWithoutView(request));
        }

        var attribute = GetPresentationAttribute(viewType);
        var shown = attribute switch
        {
            MvxDialogFragmentPresentationAttribute dialogAttribute => ShowDialogFragment(viewType, dialogAttribute, request),
            MvxFragmentPresentationAttribute fragmentAttribute => ShowFragment(viewType, fragmentAttribute, request),
            _ when typeof(Activity).IsAssignableFrom(viewType) => ShowActivity(viewType, attribute as MvxActivityPresentationAttribute, request),
            _ when typeof(DialogFragment).IsAssignableFrom(viewType) => ShowDialogFragment(viewType, new MvxDialogFragmentPresentationAttribute(), request),
            _ when typeof(Fragment).IsAssignableFrom(viewType) => ShowFragment(viewType, new MvxFragmentPresentationAttribute(), request),
            _ => throw new MvxException($"{viewType} is neither an activity nor a fragment")
        };
        return Task.FromResult(shown);
    }

    /// <summary>
    /// The view type's presentation attribute, or null.
    /// </summary>
    protected virtual MvxBasePresentationAttribute GetPresentationAttribute(Type viewType)
    {
        var attribute = viewType.GetCustomAttributes(typeof(MvxBasePresentationAttribute), true).OfType<MvxBasePresentationAttribute>().FirstOrDefault();
        if (attribute != null)
        {
            attribute.ViewType = viewType;
        }

        return attribute;
    }

    protected virtual bool ShowActivity(Type viewType, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
    {
        var intent = Mvx.IoCProvider.Resolve<IMvxAndroidViewModelRequestTranslator>().GetIntentFor(request);
        if (attribute?.Extras != null)
        {
            intent.PutExtras(attribute.Extras);
        }

        Context caller = CurrentActivity ?? global::Android.App.Application.Context;
        caller.StartActivity(intent);
        var activity = ActivityHost.Top;
        if (activity == null || !viewType.IsInstanceOfType(activity))
        {
            return false;
        }

        Record((activity as IMvxAndroidView)?.ViewModel ?? (request as MvxViewModelInstanceRequest)?.ViewModelInstance, viewType, activity);
        return true;
    }

    protected virtual bool ShowFragment(Type viewType, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
    {
        var host = EnsureHostActivity(attribute.ActivityHostViewModelType);
        var fragment = (Fragment)Activator.CreateInstance(viewType);
        var viewModel = ViewModelFor(request);
        if (fragment is IMvxFragmentView fragmentView)
        {
            fragmentView.ViewModel = viewModel;
        }

        var manager = FragmentManagerFor(host, attribute);
        var transaction = manager.BeginTransaction();
        if (attribute.AddToBackStack)
        {
            transaction.AddToBackStack(attribute.Tag ?? viewType.Name);
        }

        transaction.Replace(attribute.FragmentContentId, fragment, attribute.Tag ?? viewType.FullName);
        transaction.CommitNowAllowingStateLoss();
        Record(viewModel, viewType, fragment);
        return true;
    }

    protected virtual bool ShowDialogFragment(Type viewType, MvxDialogFragmentPresentationAttribute attribute, MvxViewModelRequest request)
    {
        var host = EnsureHostActivity(attribute.ActivityHostViewModelType);
        var dialog = (DialogFragment)Activator.CreateInstance(viewType);
        var viewModel = ViewModelFor(request);
        if (dialog is IMvxFragmentView fragmentView)
        {
            fragmentView.ViewModel = viewModel;
        }

        dialog.Cancelable = attribute.Cancelable;
        dialog.Show(FragmentManagerFor(host, attribute), attribute.Tag ?? viewType.FullName);
        Record(viewModel, viewType, dialog);
        return true;
    }

    private bool ShowWithoutView(MvxViewModelRequest request)
    {
        var viewModel = ViewModelFor(request);
        Record(viewModel, null, new NoView());
        viewModel.ViewCreated();
        viewModel.ViewAppearing();
        viewModel.ViewAppeared();
        return true;
    }

    /// <summary>Stands where the view of a view model without one would be, until it is closed.</summary>
    private sealed class NoView : Java.Lang.Object
    {
        public bool Closed { get; set; }
    }

    public virtual Task<bool> Close(IMvxViewModel viewModel)
    {
        var index = _shown.FindLastIndex(s => ReferenceEquals(s.ViewModel, viewModel));
        if (index < 0)
        {
            return Task.FromResult(false);
        }

        var view = _shown[index].View;
        _shown.RemoveAt(index);
        switch (view)
        {
            case Activity activity:
                activity.Finish();
                break;
            case DialogFragment dialog:
                dialog.Dismiss();
                break;
            case NoView noView:
                noView.Closed = true;
                viewModel.ViewDisappearing();
                viewModel.ViewDisappeared();
                viewModel.ViewDestroy();
                break;
            case Fragment fragment when fragment.IsAdded:
                var manager = fragment.ParentFragmentManager;
                if (manager.BackStackEntryCount == 0 || !manager.PopBackStackImmediate() || fragment.IsAdded)
                {
                    manager.BeginTransaction().Remove(fragment).CommitNowAllowingStateLoss();
                }

                break;
        }

        return Task.FromResult(true);
    }

    public virtual Task<bool> ChangePresentation(MvxPresentationHint hint)
        => _hintHandlers.TryGetValue(hint.GetType(), out var handler) ? handler(hint) : Task.FromResult(false);

    /// <summary>
    /// Lets the app handle hints of a type of its own.
    /// </summary>
    public void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action)
        where THint : MvxPresentationHint
        => _hintHandlers[typeof(THint)] = hint => action((THint)hint);

    /// <summary>
    /// The request's view model instance, or a new one from IMvxViewModelLoader.
    /// </summary>
    protected virtual IMvxViewModel ViewModelFor(MvxViewModelRequest request)
        => (request as MvxViewModelInstanceRequest)?.ViewModelInstance
           ?? Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);

    /// <summary>
    /// The top activity when it hosts fragments and (with a host view model type) has such a view
    /// model; otherwise the host view model's activity, shown now.
    /// </summary>
    protected virtual FragmentActivity EnsureHostActivity(Type hostViewModelType)
    {
        var current = CurrentActivity as FragmentActivity;
        if (hostViewModelType == null || hostViewModelType.IsInstanceOfType((current as IMvxAndroidView)?.ViewModel))
        {
            return current ?? throw new MvxException("No activity to host the fragment");
        }

        var hostViewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(hostViewModelType), null);
        var hostViewType = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(hostViewModelType)
            ?? throw new MvxException($"No view found for the host {hostViewModelType}");
        ShowActivity(hostViewType, null, new MvxViewModelInstanceRequest(hostViewModel));
        return CurrentActivity as FragmentActivity ?? throw new MvxException($"The host {hostViewType} did not start");
    }

    private static FragmentManager FragmentManagerFor(FragmentActivity host, MvxFragmentPresentationAttribute attribute)
    {
        if (attribute.FragmentHostViewType != null)
        {
            var hostFragment = host.SupportFragmentManager.Fragments.LastOrDefault(f => attribute.FragmentHostViewType.IsInstanceOfType(f));
            if (hostFragment != null)
            {
                return hostFragment.ChildFragmentManager;
            }
        }

        return host.SupportFragmentManager;
    }

    private void Record(IMvxViewModel viewModel, Type viewType, Java.Lang.Object view)
    {
        _shown.RemoveAll(s => !IsLive(s.View));
        _shown.Add((viewModel, viewType, view));
    }

    private IEnumerable<(IMvxViewModel ViewModel, Type ViewType, Java.Lang.Object View)> Live() => _shown.Where(s => IsLive(s.View)).ToList();

    private static bool IsLive(Java.Lang.Object view) => view switch
    {
        Activity activity => !activity.IsDestroyed && !activity.IsFinishing,
        Fragment fragment => fragment.IsAdded,
        NoView noView => !noView.Closed,
        _ => false
    };
}

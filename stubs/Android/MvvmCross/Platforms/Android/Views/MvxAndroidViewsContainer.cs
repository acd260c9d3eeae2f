// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidViewsContainer, the view-model-to-view map that also builds an activity's intent and gives the started activity its view model.
using System.Reflection;
using Android.Content;
using MvvmCross.Exceptions;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views;

/// <summary>
/// GetIntentFor puts the request (its type and values) into the intent's extras ("MvxLaunchData",
/// when an IMvxNavigationSerializer is registered) and, for a request carrying a view model instance,
/// a key ("MvxSubViewModelKey") under which the instance waits. Load hands that instance back
/// once; otherwise it loads the requested (or hinted) view model type through IMvxViewModelLoader.
/// </summary>
public class MvxAndroidViewsContainer : MvxViewsContainer, IMvxAndroidViewsContainer
{
    private const string ExtrasKey = "MvxLaunchData";
    private const string SubViewModelKey = "MvxSubViewModelKey";

    private static readonly Dictionary<int, IMvxViewModel> _waitingViewModels = new();
    private static int _lastKey;

    private readonly Context _applicationContext;

    public MvxAndroidViewsContainer(Context applicationContext)
    {
        _applicationContext = applicationContext;
    }

    /// <summary>
    /// The type of the most derived public ViewModel property that is more specific than IMvxViewModel, or null.
    /// </summary>
    public static Type FindViewModelType(Type viewType)
    {
        for (var type = viewType; type != null; type = type.BaseType)
        {
            var property = type.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (property != null && typeof(IMvxViewModel).IsAssignableFrom(property.PropertyType)
                && property.PropertyType != typeof(IMvxViewModel) && !property.PropertyType.IsInterface)
            {
                return property.PropertyType;
            }
        }

        return null;
    }

    public virtual Intent GetIntentFor(MvxViewModelRequest request)
    {
        var viewType = GetViewType(request.ViewModelType)
            ?? throw new MvxException($"View type not found for {request.ViewModelType}");
        var intent = new Intent(_applicationContext, viewType);
        AdjustIntentForPresentation(intent, request);
        intent.AddFlags(ActivityFlags.NewTask);
        return intent;
    }

    public virtual (Intent intent, int key) GetIntentWithKeyFor(IMvxViewModel existingViewModelToUse, MvxViewModelRequest request)
    {
        var intent = GetIntentFor(request);
        var key = Wait(existingViewModelToUse);
        intent.PutExtra(SubViewModelKey, key);
        return (intent, key);
    }

    public virtual void RemoveSubViewModelWithKey(int key)
    {
        lock (_waitingViewModels)
        {
            _waitingViewModels.Remove(key);
        }
    }

    protected virtual void AdjustIntentForPresentation(Intent intent, MvxViewModelRequest request)
    {
        IMvxNavigationSerializer serializer = null;
        if (Mvx.IoCProvider?.TryResolve(out serializer) == true)
        {
            var plainRequest = new MvxViewModelRequest(request.ViewModelType)
            {
                ParameterValues = request.ParameterValues,
                PresentationValues = request.PresentationValues
            };
            intent.PutExtra(ExtrasKey, serializer.Serializer.SerializeObject(plainRequest));
        }

        if (request is MvxViewModelInstanceRequest { ViewModelInstance: { } instance })
        {
            intent.PutExtra(SubViewModelKey, Wait(instance));
        }
    }

    public virtual IMvxViewModel Load(Intent intent, IMvxBundle savedState) => Load(intent, savedState, null);

    public virtual IMvxViewModel Load(Intent intent, IMvxBundle savedState, Type viewModelTypeHint)
    {
        var extras = intent?.Extras;
        var key = extras?.GetInt(SubViewModelKey, 0) ?? 0;
        if (key != 0)
        {
            lock (_waitingViewModels)
            {
                if (_waitingViewModels.Remove(key, out var waiting))
                {
                    return waiting;
                }
            }
        }

        var extraData = extras?.GetString(ExtrasKey);
        IMvxNavigationSerializer serializer = null;
        if (extraData != null && Mvx.IoCProvider.TryResolve(out serializer))
        {
            var request = serializer.Serializer.DeserializeObject<MvxViewModelRequest>(extraData);
            if (request?.ViewModelType != null)
            {
                return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, savedState);
            }
        }

        return DirectLoad(savedState, viewModelTypeHint);
    }

    protected virtual IMvxViewModel DirectLoad(IMvxBundle savedState, Type viewModelTypeHint)
    {
        if (viewModelTypeHint == null)
        {
            return null;
        }

        return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(viewModelTypeHint), savedState);
    }

    private static int Wait(IMvxViewModel viewModel)
    {
        lock (_waitingViewModels)
        {
            var key = ++_lastKey;
            _waitingViewModels[key] = viewModel;
            return key;
        }
    }
}

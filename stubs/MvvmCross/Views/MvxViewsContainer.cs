// Stand-in for MvvmCross (not served by NuGet here): the view-model-to-view map.
namespace MvvmCross.Views;

public class MvxViewsContainer : IMvxViewsContainer
{
    private readonly Dictionary<Type, Type> _bindingMap = new Dictionary<Type, Type>();

    public virtual void Add(Type viewModelType, Type viewType)
    {
        _bindingMap[viewModelType] = viewType;
    }

    /// <summary>
    /// Null when no view is mapped for the view model type.
    /// </summary>
    public virtual Type GetViewType(Type viewModelType)
    {
        return viewModelType != null && _bindingMap.TryGetValue(viewModelType, out var viewType) ? viewType : null;
    }
}

// Stand-in for MvvmCross (not served by NuGet here): the view-model-to-view map contract.
namespace MvvmCross.Views;

public interface IMvxViewsContainer
{
    void Add(Type viewModelType, Type viewType);

    Type GetViewType(Type viewModelType);
}

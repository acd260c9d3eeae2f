// Stand-in for MvvmCross (not served by NuGet here): a view request that carries the view model instance to show.
namespace MvvmCross.ViewModels;

public class MvxViewModelInstanceRequest : MvxViewModelRequest
{
    public MvxViewModelInstanceRequest(Type viewModelType)
        : base(viewModelType)
    {
    }

    public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance)
        : base(viewModelInstance.GetType())
    {
        ViewModelInstance = viewModelInstance;
    }

    public IMvxViewModel ViewModelInstance { get; set; }
}

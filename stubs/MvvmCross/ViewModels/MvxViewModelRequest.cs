// Stand-in for MvvmCross (not served by NuGet here): the request that navigation hands to the view layer.
namespace MvvmCross.ViewModels;

public class MvxViewModelRequest
{
    public MvxViewModelRequest()
    {
    }

    public MvxViewModelRequest(Type viewModelType)
    {
        ViewModelType = viewModelType;
    }

    public Type ViewModelType { get; set; }

    public IDictionary<string, string> ParameterValues { get; set; }

    public IDictionary<string, string> PresentationValues { get; set; }
}

// Stand-in for MvvmCross (not served by NuGet here): the string dictionary handed between view models, navigation and views.
namespace MvvmCross.ViewModels;

public interface IMvxBundle
{
    IDictionary<string, string> Data { get; }
}

// Stand-in for MvvmCross (not served by NuGet here): the application (App) contract.
namespace MvvmCross.ViewModels;

public interface IMvxApplication
{
    void Initialize();

    Task Startup();

    void Reset();
}

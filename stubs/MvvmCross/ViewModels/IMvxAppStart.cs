// Stand-in for MvvmCross (not served by NuGet here): the app start contract.
namespace MvvmCross.ViewModels;

public interface IMvxAppStart
{
    void Start(object hint = null);

    Task StartAsync(object hint = null);

    bool IsStarted { get; }

    void ResetStart();
}

// Stand-in for MvvmCross (not served by NuGet here): the view model lifecycle contract.
namespace MvvmCross.ViewModels;

public interface IMvxViewModel
{
    void ViewCreated();

    void ViewAppearing();

    void ViewAppeared();

    void ViewDisappearing();

    void ViewDisappeared();

    void ViewDestroy(bool viewFinishing = true);

    void ReloadState(IMvxBundle state);

    void SaveState(IMvxBundle state);

    void Start();

    void Prepare();

    Task Initialize();

    MvxNotifyTask InitializeTask { get; set; }
}

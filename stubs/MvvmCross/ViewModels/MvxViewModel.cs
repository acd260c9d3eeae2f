// Stand-in for MvvmCross (not served by NuGet here): the view model base with its lifecycle.
namespace MvvmCross.ViewModels;

/// <summary>
/// The loader calls ReloadState (with saved state), Start, Prepare, Prepare(parameter) and then
/// Initialize, whose task it keeps in InitializeTask. Views call the View* methods.
/// </summary>
public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
{
    public virtual void ViewCreated()
    {
    }

    public virtual void ViewAppearing()
    {
    }

    public virtual void ViewAppeared()
    {
    }

    public virtual void ViewDisappearing()
    {
    }

    public virtual void ViewDisappeared()
    {
    }

    public virtual void ViewDestroy(bool viewFinishing = true)
    {
    }

    public void ReloadState(IMvxBundle state)
    {
        ReloadFromBundle(state);
    }

    public void SaveState(IMvxBundle state)
    {
        SaveStateToBundle(state);
    }

    protected virtual void ReloadFromBundle(IMvxBundle state)
    {
    }

    protected virtual void SaveStateToBundle(IMvxBundle bundle)
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Prepare()
    {
    }

    public virtual Task Initialize()
    {
        return Task.CompletedTask;
    }

    public MvxNotifyTask InitializeTask { get; set; }
}

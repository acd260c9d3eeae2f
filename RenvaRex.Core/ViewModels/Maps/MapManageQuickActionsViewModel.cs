using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Maps.Components;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps;

/// <summary>
/// Bottom sheet for choosing and ordering the quick actions of a map mode. Done returns the
/// selection when it is valid; closing without Done returns null, so the caller keeps its own.
/// </summary>
public class MapManageQuickActionsViewModel : BaseViewModel,
    IMvxViewModel<MapManageQuickActionsViewModel.Parameters, MapManageQuickActionsViewModel.Results>
{
    private Parameters _parameters;

    public IMapManageQuickActionsViewModelComponent QuickActionsViewModel { get; }

    public IMvxAsyncCommand DoneCommand { get; }

    public TaskCompletionSource<object> CloseCompletionSource { get; set; }

    public MapManageQuickActionsViewModel(ICoreServices coreServices, IMapManageQuickActionsViewModelComponent quickActionsViewModel)
        : base(coreServices)
    {
        QuickActionsViewModel = quickActionsViewModel;
        DoneCommand = new FAMvxAsyncCommand(Done);
        ViewName = "Quick Actions";
    }

    public void Prepare(Parameters parameter)
    {
        _parameters = parameter;
    }

    public override async Task Initialize()
    {
        await base.Initialize();
        await QuickActionsViewModel.Initialize(_parameters?.SelectedOptions, AliveToken);
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        // Releases a caller still awaiting the result when the sheet goes away without Done.
        if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
        {
            CloseCompletionSource.TrySetCanceled();
        }

        base.ViewDestroy(viewFinishing);
    }

    /// <summary>
    /// An invalid selection (none, or more than the limit) shows the reason and keeps the sheet open.
    /// </summary>
    private Task Done() => ExecuteProtected(async () =>
    {
        var selectedOptions = QuickActionsViewModel.GetSelectedItemsIfValid(true);
        if (selectedOptions == null)
        {
            return;
        }

        await NavigationService.Close(this, new Results(selectedOptions));
    });

    public class Parameters(IReadOnlyList<MapQuickMenuOption> selectedOptions)
    {
        public IReadOnlyList<MapQuickMenuOption> SelectedOptions { get; } = selectedOptions;
    }

    public class Results(List<MapQuickMenuOption> selectedOptions)
    {
        /// <summary>
        /// The chosen quick actions in their chosen order.
        /// </summary>
        public List<MapQuickMenuOption> SelectedOptions { get; } = selectedOptions;
    }
}

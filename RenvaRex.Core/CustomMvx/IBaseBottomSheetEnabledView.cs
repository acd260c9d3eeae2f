using System;

namespace RenvaRex.Core.CustomMvx
{
    /// <summary>
    /// A view marked with this can be shown as a bottom sheet instead of a full page.
    /// </summary>
    public interface IBaseBottomSheetEnabledView
    {
        bool ShowAsBottomSheet { get; set; }
    }

    public interface ICurrentViewModelPresenter
    {
        MvvmCross.ViewModels.IMvxViewModel CurrentViewModel { get; }

        /// <summary>
        /// The view model type that was last asked for, which can differ from CurrentViewModel
        /// while a page is still opening.
        /// </summary>
        Type LastInvokedViewModel { get; }

    }

    /// <summary>
    /// Carries the token of the task that opened the page, so work on that page can stop when the
    /// task is cancelled.
    /// </summary>
    public interface IPageOpenEventArgs
    {
        /// <summary>
        /// Gets a cancellation token associated with its creator task
        /// </summary>
        public System.Threading.CancellationToken ParentCancellationToken { get; }
    }
}

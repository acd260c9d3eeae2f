/*
 * Base view models opened through MvvmCross navigation with a parameter and closed with a typed
 * result. Subclasses call SetPickerResult or AbortPicker, and both close through
 * NavigationService. ViewDestroy cancels any CloseCompletionSource that is still pending.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels
{
	public abstract class BaseViewModelPicker<TParameter, TResultModel> : BaseViewModel, MvvmCross.ViewModels.IMvxViewModel<TParameter, TResultModel>, MvvmCross.ViewModels.IMvxViewModel<TParameter>, MvvmCross.ViewModels.IMvxViewModel, MvvmCross.ViewModels.IMvxViewModelResult<TResultModel>
			where TParameter : class
			where TResultModel : class
	{
		public System.Threading.Tasks.TaskCompletionSource<object> CloseCompletionSource { get; set; }

		public bool LaunchedAsPicker { get; protected set; }

		/// <summary>
		/// Call this from ViewModel to close
		/// </summary>
		public async Task SetPickerResult(TResultModel model)
		{
			await NavigationService.Close(this, model);
		}

		public async Task AbortPicker()
		{
			// Closes with a null result, because TResultModel is constrained to a class.
			await NavigationService.Close(this, default(TResultModel));
		}

		public BaseViewModelPicker(ICoreServices coreServices) : base(coreServices)
		{
		}

		public virtual void Prepare(TParameter parameter)
		{
			// A null parameter marks the view model as opened normally rather than as a picker.
			LaunchedAsPicker = parameter != null;
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			// Only a finishing view cancels the pending completion source, so a caller awaiting
			// its Task sees cancellation instead of waiting on it.
			if(viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted) {
				CloseCompletionSource?.TrySetCanceled();
			}

			base.ViewDestroy(viewFinishing);
		}
	}

	public abstract class BaseViewModelPicker<TResultModel> :
		BaseViewModelPicker<TResultModel, TResultModel>
		where TResultModel : class
	{
		public BaseViewModelPicker(ICoreServices coreServices) : base(coreServices)
		{
		}
	}
}

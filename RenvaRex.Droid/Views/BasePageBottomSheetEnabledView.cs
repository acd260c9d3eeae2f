/*
 * Paged entity-detail activity that can show itself as a bottom sheet. Once the view model is set,
 * it passes the subclass's container, the launching Intent and the AllowExpanding setting to a
 * helper, which decides whether to switch into bottom-sheet mode.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.ViewModels;
using Android.Views;

namespace RenvaRex.Droid.Views
{
    public abstract class BasePageBottomSheetEnabledView<TViewModel, TParameters> : BasePagedEntityDetailView<TViewModel, TParameters>, IBaseBottomSheetEnabledView
    where TViewModel : PagedEntityDetailViewModel<TParameters>
    where TParameters : PagedEntityDetailsParameters
    {
        private BaseBottomSheetEnabledHelper _bottomSheetEnabledHelper = new BaseBottomSheetEnabledHelper();

        protected abstract ViewGroup GetContainer();

        public bool ShowAsBottomSheet { get; set; }
        public virtual bool AllowExpanding => true;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // Copied before the helper call so the helper uses the subclass's value when it
            // configures the sheet.
            _bottomSheetEnabledHelper.AllowExpanding = AllowExpanding;
            _bottomSheetEnabledHelper.SetBottomSheetModeIfNeeded(this, GetContainer(), Intent);
        }
    }
}

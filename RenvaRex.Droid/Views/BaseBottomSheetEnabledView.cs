/*
 * Lets an activity show its content as a Material bottom sheet when the launching intent carries a
 * bottom-sheet flag. Both base classes copy their overridable settings into a private helper
 * during OnViewModelSet. The helper then checks the intent, puts a custom behavior on the
 * container's CoordinatorLayout params, sizes the peek area and makes the status bar transparent.
 * Expand and Hide do nothing until that behavior exists. A callback finishes the activity once the
 * sheet is hidden, and pulls the sheet back to collapsed when expanding is disallowed.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.CoordinatorLayout.Widget;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Utilities.Behaviors;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Droid.Utilities.UI;
using Google.Android.Material.BottomSheet;
using System;

namespace RenvaRex.Droid.Views
{
    /// <summary>
    /// Base for plain activities. In bottom-sheet mode, the view returned by GetContainer must
    /// carry CoordinatorLayout.LayoutParams, because InitBottomSheetBehavior casts them; otherwise
    /// the cast throws.
    /// </summary>
    public abstract class BaseBottomSheetEnabledView<TViewModel> : BaseView<TViewModel>, IBaseBottomSheetEnabledView where TViewModel : BaseViewModel
    {
        protected abstract ViewGroup GetContainer();
        /// <summary>
        /// One helper per activity; it owns the behavior that Expand and Hide act on.
        /// </summary>
        private BaseBottomSheetEnabledHelper _bottomSheetEnabledHelper = new BaseBottomSheetEnabledHelper();

        /// <summary>
        /// The helper sets this to true when the intent flag is present; otherwise it keeps
        /// whatever value was assigned.
        /// </summary>
        public virtual bool ShowAsBottomSheet { get; set; }
        public virtual bool AllowExpanding => true;
        /// <summary>
        /// Null makes the helper derive the peek from a 50dp strip left uncovered at the top.
        /// </summary>
        public virtual int? PeekHeight { get; }
        public virtual Action<View, int> OnBottomSheetStateChanged { get; }
        public virtual Action<View, float> OnBottomSheetSlide { get; }

        public void Expand() => _bottomSheetEnabledHelper.Expand();

        public void Hide() => _bottomSheetEnabledHelper.Hide();

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            var container = GetContainer();
            if (container.Parent is ViewGroup parent)
            {
                // Tapping the area around the sheet hides it, and the callback then finishes the
                // activity. Outside bottom-sheet mode the behavior is null, so the handler does
                // nothing.
                parent.Click += ContainerView_Click;
            }

            // These values are read only inside SetBottomSheetModeIfNeeded, so they must be copied
            // before that call; overrides that change later have no effect.
            _bottomSheetEnabledHelper.AllowExpanding = AllowExpanding;
            _bottomSheetEnabledHelper.PeekHeight = PeekHeight;
            _bottomSheetEnabledHelper.OnStateChanged = OnBottomSheetStateChanged;
            _bottomSheetEnabledHelper.OnSlide = OnBottomSheetSlide;

            _bottomSheetEnabledHelper.SetBottomSheetModeIfNeeded(this, container, Intent);
        }

        private void ContainerView_Click(object sender, EventArgs e)
        {
            _bottomSheetEnabledHelper.Hide();
        }
    }

    /// <summary>
    /// Same bottom-sheet wiring as above, for paged detail activities, which need a different base
    /// class.
    /// </summary>
    public abstract class BasePagedEntityBottomSheetEnabledView<TViewModel, TParameters> : BasePagedEntityDetailView<TViewModel, TParameters>, IBaseBottomSheetEnabledView 
        where TViewModel : PagedEntityDetailViewModel<TParameters>
        where TParameters : PagedEntityDetailsParameters
    {
        protected abstract ViewGroup GetContainer();
        private BaseBottomSheetEnabledHelper _bottomSheetEnabledHelper = new BaseBottomSheetEnabledHelper();

        public virtual bool ShowAsBottomSheet { get; set; }
        public virtual int? PeekHeight { get; }
        public virtual bool AllowExpanding => true;
        public virtual Action<View, int> OnBottomSheetStateChanged { get; }
        public virtual Action<View, float> OnBottomSheetSlide { get; }

        public void Expand() => _bottomSheetEnabledHelper.Expand();

        public void Hide() => _bottomSheetEnabledHelper.Hide();

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // GetContainer is called again below for the sheet itself, so the click handler goes
            // on the parent of the view returned by this first call.
            var container = GetContainer().Parent;
            if (container is ViewGroup parent)
            {
                parent.Click += ContainerView_Click;
            }

            _bottomSheetEnabledHelper.AllowExpanding = AllowExpanding;
            _bottomSheetEnabledHelper.PeekHeight = PeekHeight;
            _bottomSheetEnabledHelper.OnStateChanged = OnBottomSheetStateChanged;
            _bottomSheetEnabledHelper.OnSlide = OnBottomSheetSlide;

            _bottomSheetEnabledHelper.SetBottomSheetModeIfNeeded(this, GetContainer(), Intent);
        }

        private void ContainerView_Click(object sender, EventArgs e)
        {
            _bottomSheetEnabledHelper.Hide();
        }

        /// <summary>
        /// Empty and without a base call, so the activity's saved view state is not restored.
        /// </summary>
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
        }
    }

    internal class BaseBottomSheetEnabledHelper
    {
        /// <summary>
        /// Null until InitBottomSheetBehavior runs; Hide and Expand check for it.
        /// </summary>
        BottomSheetBehavior _bottomSheetBehavior;

        public bool AllowExpanding { get; set; }
        public int? PeekHeight { get; set; }
        public Action<View, int> OnStateChanged { get; set; }
        public Action<View, float> OnSlide { get; set; }



        private StatusBarHelper _statusBarHelper = new StatusBarHelper();

        public void SetBottomSheetModeIfNeeded<T>(T activity, ViewGroup container, Intent intent) where T : Android.App.Activity, IBaseBottomSheetEnabledView
        {
            // Missing extras, or a missing key, evaluate to false, and the activity stays a normal
            // screen.
            if (intent.Extras?.GetBoolean(PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET) ?? false)
            {
                activity.ShowAsBottomSheet = true;
                InitBottomSheetBehavior(activity, container);
                _statusBarHelper.SetStatusBarTransparent(activity, true);
            }
        }

        public void Hide()
        {
            if (_bottomSheetBehavior != null)
            {
                _bottomSheetBehavior.State = BottomSheetBehavior.StateHidden;
            }
        }

        public void Expand()
        {
            if (_bottomSheetBehavior != null)
            {
                _bottomSheetBehavior.State = BottomSheetBehavior.StateExpanded;
            }
        }

        private void InitBottomSheetBehavior(Android.App.Activity activity, ViewGroup container)
        {
            // Throws if the container's parent does not supply CoordinatorLayout params.
            var _params = (CoordinatorLayout.LayoutParams)container.LayoutParameters;
            _params.Behavior = new FABottomSheetBehavior(AllowExpanding);

            var displayMetrics = new Android.Util.DisplayMetrics();
            activity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

            // With a PeekHeight, this is the screen height the sheet leaves uncovered: on a 2000px
            // screen, a 600px peek gives 1400. Without one, it is 50dp.
            var transparentHeight = PeekHeight.HasValue ? displayMetrics.HeightPixels - PeekHeight.Value : 50.Dp();
            if (!AllowExpanding)
            {
                // we still want to keep the nav bar from restricting the bottom sheet view
                if ((int)Build.VERSION.SdkInt >= 28)
                {
                    // The listener starts again from the padding captured here on every inset
                    // pass, so repeated passes don't stack. It also adds the display cutout's top
                    // inset.
                    container.SetOnApplyWindowInsetsListener(new WindowInsetsListener(container.PaddingBottom, transparentHeight));
                }
                else
                {
                    // Below API 28 the padding is added once, with no cutout adjustment.
                    container.SetPadding(container.PaddingLeft, container.PaddingTop, container.PaddingRight, container.PaddingBottom + transparentHeight);
                }

            }

            // Reassigning the params puts the new behavior into effect, and
            // BottomSheetBehavior.From reads the behavior back from these params.
            container.LayoutParameters = _params;
            container.RequestLayout();

            _bottomSheetBehavior = BottomSheetBehavior.From(container);
            // Hideable must be true, or setting StateHidden in Hide would not hide the sheet.
            _bottomSheetBehavior.Hideable = true;
            // With no PeekHeight this is screen height minus 50dp, e.g. 2000 − 150 = 1850 at 3x
            // density; otherwise PeekHeight is used as is.
            _bottomSheetBehavior.PeekHeight = PeekHeight ?? (displayMetrics.HeightPixels - transparentHeight);

            _bottomSheetBehavior.SetBottomSheetCallback(new BaseBottomSheetEnabledViewCallback(activity, _bottomSheetBehavior, AllowExpanding, OnStateChanged, OnSlide));
        }

        private class WindowInsetsListener : Java.Lang.Object, View.IOnApplyWindowInsetsListener
        {
            private readonly int _userDefinedBottom;
            private readonly int _transparentHeight;

            public WindowInsetsListener(int userDefinedBottom, int transparentHeight)
            {
                _userDefinedBottom = userDefinedBottom;
                _transparentHeight = transparentHeight;
            }

            public WindowInsets OnApplyWindowInsets(View v, WindowInsets insets)
            {
                // 0 when there is no cutout or the root insets are unavailable. For example, 16 +
                // 1400 + 80 gives a bottom padding of 1496.
                var insetPaddingFromNativeNotches = v.RootWindowInsets?.DisplayCutout?.SafeInsetTop ?? 0;
                var paddingBottom = _userDefinedBottom + _transparentHeight + insetPaddingFromNativeNotches;
                v.SetPadding(v.PaddingLeft, v.PaddingTop, v.PaddingRight, paddingBottom);
                return insets;
            }
        }

       
    }
    /// <summary>
    /// Ties sheet state to the activity's lifecycle, and forwards slide and state events to the
    /// view's optional handlers.
    /// </summary>
    internal class BaseBottomSheetEnabledViewCallback : BottomSheetBehavior.BottomSheetCallback
    {
        readonly Android.App.Activity _activity;
        readonly BottomSheetBehavior _bottomSheetBehavior;
        readonly bool _allowExpanding;
        readonly Action<View, int> _onStateChanged;
        readonly Action<View, float> _onSlide;

        public BaseBottomSheetEnabledViewCallback(Android.App.Activity activity, BottomSheetBehavior bottomSheetBehavior, bool allowExpanding, Action<View, int> onStateChanged, Action<View, float> onSlide)
        {
            _activity = activity;
            _bottomSheetBehavior = bottomSheetBehavior;
            _allowExpanding = allowExpanding;
            _onStateChanged = onStateChanged;
            _onSlide = onSlide;
        }

        public override void OnSlide(View bottomSheet, float slideOffset)
        {
            _onSlide?.Invoke(bottomSheet, slideOffset);
        }

        public override void OnStateChanged(View bottomSheet, int newState)
        {
            if (newState == BottomSheetBehavior.StateHidden)
            { 
                // Hiding the sheet, whether by drag, Hide or a tap outside, ends the activity.
                // Passing 0, 0 suppresses the exit animation.
                _activity.Finish();
                _activity.OverridePendingTransition(0, 0);
            }
            else if (!_allowExpanding && newState == BottomSheetBehavior.StateExpanded)
            {
                // Snaps an expanded sheet back to collapsed when expanding is disallowed; this
                // triggers a further state change.
                _bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
            }

            // Runs for every state, including hidden after Finish has been called, and expanded
            // just before the snap back.
            _onStateChanged?.Invoke(bottomSheet, newState);
        }
    }
}

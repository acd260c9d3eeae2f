/*
 * Bottom-sheet dialog of map settings: three map type buttons, a pair of my-posts-only buttons and
 * seven layer rows. SetupDialog inflates the layout through a binding context that shares the
 * fragment's DataContext, looks up every control, and makes the sheet open almost full height.
 * OnCreateView then binds clicks to view model commands with fixed parameters. It also binds
 * MapType and MyPostsOnly back onto this view, whose setters restyle the buttons. The bindings and
 * setters use fields assigned in SetupDialog, so that method has to run first.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Com.Miguelcatalan.Materialsearchview;
using Google.Android.Material.BottomSheet;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Maps;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Droid.Views.CustomMvx;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.Material;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace RenvaRex.Droid.Views.Maps
{
    /// <summary>
    /// Shown by MvvmCross as a dialog fragment rather than inside a host container.
    /// </summary>
    [MvxDialogFragmentPresentation]
    public class DiscoverMapSettingsView : MvxBottomSheetDialogFragment<DiscoverMapSettingsViewModel>
    {
        View _view;
        ImageButton _hybridButton;
        ImageButton _standardButton;
        ImageButton _satelliteButton;
        /// <summary>
        /// Behavior of the sheet's parent container, configured once in SetupDialog.
        /// </summary>
        BottomSheetBehavior _bottomSheetBehavior;

        LinearLayout _rowBOW;
        LinearLayout _rowCatches;
        LinearLayout _rowFishingSpots;
        LinearLayout _rowPhotos;
        LinearLayout _rowReports;
        LinearLayout _rowBuoys;
        LinearLayout _rowGauges;

        bool _myPostsOnly;

        Button _myPostingOnlyFalseButton;
        Button _myPostingOnlyTrueButton;

        public MapType _mapType;
        /// <summary>
        /// Binding target. The selected type's button gets the smoke-white rounded background and
        /// 8dp padding on all sides, and the other two lose both background and padding. A value
        /// outside the three cases is stored but leaves every button as it was.
        /// </summary>
        public MapType MapType
        {
            get => _mapType;
            set
            {
                _mapType = value;
                // Converted on each set so the padding follows screen density.
                var marginMedium = 8.Dp2Pixel();

                switch (_mapType)
                {
                    case MapType.Hybrid:
                        _hybridButton.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.border_radius_4dp_solid_smoke_white);
                        _standardButton.Background = null;
                        _satelliteButton.Background = null;
                        _hybridButton.SetPadding(marginMedium, marginMedium, marginMedium, marginMedium);
                        _standardButton.SetPadding(0, 0, 0, 0);
                        _satelliteButton.SetPadding(0, 0, 0, 0);
                        break;
                    case MapType.Standard:
                        _hybridButton.Background = null;
                        _standardButton.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.border_radius_4dp_solid_smoke_white);
                        _satelliteButton.Background = null;
                        _hybridButton.SetPadding(0, 0, 0, 0);
                        _standardButton.SetPadding(marginMedium, marginMedium, marginMedium, marginMedium);
                        _satelliteButton.SetPadding(0, 0, 0, 0);
                        break;
                    case MapType.Satellite:
                        _hybridButton.Background = null;
                        _standardButton.Background = null;
                        _satelliteButton.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.border_radius_4dp_solid_smoke_white);
                        _hybridButton.SetPadding(0, 0, 0, 0);
                        _standardButton.SetPadding(0, 0, 0, 0);
                        _satelliteButton.SetPadding(marginMedium, marginMedium, marginMedium, marginMedium);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Bound from the view model. When true, the "true" button gets the violet-on-white
        /// selected look and the "false" button is greyed; when false, the styles are swapped.
        /// </summary>
        public bool MyPostsOnly
        {
            get => _myPostsOnly;
            set
            {
                _myPostsOnly = value;
                if (!_myPostsOnly)
                {
                    _myPostingOnlyFalseButton.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.bright_violet));
                    _myPostingOnlyFalseButton.SetBackgroundColor(Resource.Color.white.GetResourceColor(Context));
                    _myPostingOnlyTrueButton.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.cool_grey));
                    _myPostingOnlyTrueButton.SetBackgroundColor(Context.GetResourceColorWithAlpha(Resource.Color.smoke));
                }
                else
                {
                    _myPostingOnlyFalseButton.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.cool_grey));
                    _myPostingOnlyFalseButton.SetBackgroundColor(Context.GetResourceColorWithAlpha(Resource.Color.smoke));
                    _myPostingOnlyTrueButton.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.bright_violet));
                    _myPostingOnlyTrueButton.SetBackgroundColor(Resource.Color.white.GetResourceColor(Context));
                }
            }
        }

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java instance.
        /// </summary>
        public DiscoverMapSettingsView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public DiscoverMapSettingsView()
        {
        }

        /// <summary>
        /// Runs while the dialog is built; everything looked up here must exist before OnCreateView
        /// creates its bindings.
        /// </summary>
        public override void SetupDialog(Dialog dialog, int style)
        {
            base.SetupDialog(dialog, style);

            // Context must be an Activity that also implements IMvxLayoutInflaterHolder, or the
            // casts here and below fail. Giving the new binding context the fragment's DataContext
            // lets bindings declared in the layout resolve against the same view model.
            var layout = new MvxAndroidBindingContext(Context, (IMvxLayoutInflaterHolder)Context);
            BindingContext = layout;
            layout.DataContext = DataContext;

            _view = layout.BindingInflate(Resource.Layout.view_discover_map_settings, null, true);
            _hybridButton = _view.FindViewById<ImageButton>(Resource.Id.btn_hybrid);
            _standardButton = _view.FindViewById<ImageButton>(Resource.Id.btn_standard);
            _satelliteButton = _view.FindViewById<ImageButton>(Resource.Id.btn_satellite);
            _myPostingOnlyFalseButton = _view.FindViewById<Button>(Resource.Id.btn_my_posting_only_false);
            _myPostingOnlyTrueButton = _view.FindViewById<Button>(Resource.Id.btn_my_posting_only_true);

            _rowBOW = _view.FindViewById<LinearLayout>(Resource.Id.row_bow);
            _rowCatches = _view.FindViewById<LinearLayout>(Resource.Id.row_catches);
            _rowFishingSpots = _view.FindViewById<LinearLayout>(Resource.Id.row_fishing_spots);
            _rowPhotos = _view.FindViewById<LinearLayout>(Resource.Id.row_photos);
            _rowReports = _view.FindViewById<LinearLayout>(Resource.Id.row_report);
            _rowBuoys = _view.FindViewById<LinearLayout>(Resource.Id.row_buoys);
            _rowGauges = _view.FindViewById<LinearLayout>(Resource.Id.row_gauges);

            // Real display metrics are read so the sheet's height can be set from the screen
            // height.
            DisplayMetrics metrics = new DisplayMetrics();
            (Context as Activity).WindowManager.DefaultDisplay.GetMetrics(metrics);

            dialog.SetContentView(_view);

            ((View)_view.Parent).SetBackgroundColor(Color.Transparent);
            _bottomSheetBehavior = BottomSheetBehavior.From((View)_view.Parent);
            // Peek height is the screen height minus 50dp, so the sheet opens nearly full height.
            // Example: on a 2400 px screen where 50.Dp2Pixel() returns 150, the peek height is
            // 2250 px.
            _bottomSheetBehavior.PeekHeight = metrics.HeightPixels - 50.Dp2Pixel();
            // Allows the sheet to be hidden by dragging it down.
            _bottomSheetBehavior.Hideable = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Every target bound here is a field assigned in SetupDialog.
            var set = this.CreateBindingSet<DiscoverMapSettingsView, DiscoverMapSettingsViewModel>();

            // These two carry view model values onto the setters above. No mode is given for them,
            // unlike the one-way click bindings below.
            set.Bind(this).For(v => v.MapType).To(vm => vm.MapType);
            set.Bind(this).For(v => v.MyPostsOnly).To(vm => vm.MyPostsOnly);

            // Each layer row toggles one entity type; the fishing spots and photos rows send
            // Location and PhotoPost.
            set.Bind(_rowCatches).For("Click").To(vm => vm.ToggleSelectCommand).CommandParameter(EntityType.Catch).OneWay();
            set.Bind(_rowFishingSpots).For("Click").To(vm => vm.ToggleSelectCommand).CommandParameter(EntityType.Location).OneWay();
            set.Bind(_rowPhotos).For("Click").To(vm => vm.ToggleSelectCommand).CommandParameter(EntityType.PhotoPost).OneWay();
            set.Bind(_rowReports).For("Click").To(vm => vm.ToggleSelectCommand).CommandParameter(EntityType.Report).OneWay();
            set.Bind(_rowBuoys).For("Click").To(vm => vm.ToggleSelectCommand).CommandParameter(EntityType.Buoy).OneWay();
            set.Bind(_rowGauges).For("Click").To(vm => vm.ToggleSelectCommand).CommandParameter(EntityType.Gauge).OneWay();
            set.Bind(_rowBOW).For("Click").To(vm => vm.ToggleSelectCommand).CommandParameter(EntityType.BodyOfWater).OneWay();

            // Set map type
            set.Bind(_hybridButton).For("Click").To(vm => vm.ChangeMapTypeCommand).CommandParameter(MapType.Hybrid).OneWay();
            // A click only runs the command; the highlight changes when the bound MapType value
            // changes and reaches the setter.
            set.Bind(_standardButton).For("Click").To(vm => vm.ChangeMapTypeCommand).CommandParameter(MapType.Standard).OneWay();
            set.Bind(_satelliteButton).For("Click").To(vm => vm.ChangeMapTypeCommand).CommandParameter(MapType.Satellite).OneWay();

            //My Posting Only Buttons
            set.Bind(_myPostingOnlyFalseButton).For("Click").To(v => v.SetMyPostOnlyCommand).CommandParameter(false).OneWay();
            // Same pattern: the button styling follows the bound MyPostsOnly value, not the click
            // itself.
            set.Bind(_myPostingOnlyTrueButton).For("Click").To(v => v.SetMyPostOnlyCommand).CommandParameter(true).OneWay();

            set.Apply();

            // Returns the base view; the dialog's content was already set in SetupDialog.
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

    }
}

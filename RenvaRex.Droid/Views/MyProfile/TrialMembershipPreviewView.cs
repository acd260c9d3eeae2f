/*
 * Shows a trial membership preview fragment whose layout comes from GetViewResourceId. After the
 * base inflates the view, OnCreateView lays a top-to-bottom fade of the app's teal over the view
 * with id gradient.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.MyProfile;
using RenvaRex.Droid.Common.UI;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using RenvaRex.Droid.Views.MyProfile.Controls;

namespace RenvaRex.Droid.Views.MyProfile
{
    /// <summary>
    /// The fragment is added to the back stack inside the activity that hosts
    /// NavigationContainerViewModel, so Back returns to the previous fragment.
    /// </summary>
    [MvxFragmentPresentation(AddToBackStack = true, ActivityHostViewModelType = typeof(NavigationContainerViewModel))]
    public class TrialMembershipPreviewView : BaseFragment<TrialMembershipPreviewViewModel>
    {
        protected override int GetViewResourceId()
        {
            return Resource.Layout.trial_membership_preview_fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Keeps the color's red, green and blue and replaces only its alpha, which runs from 0
            // to 255.
            Color WithAlpha(Color color, int alpha)
            {
                return Color.Argb(alpha, color.R, color.G, color.B);
            }

            View view = base.OnCreateView(inflater, container, savedInstanceState);
            Color primaryColor = new Color(ContextCompat.GetColor(Activity, Resource.Color.renvarexteal));
            // There are three stops from top to bottom: alpha 170 (about 67% opaque), then 128
            // (about 50%), then 0 (fully transparent).
            GradientDrawable gradient = new GradientDrawable(GradientDrawable.Orientation.TopBottom,
                [WithAlpha(primaryColor, 170), WithAlpha(primaryColor, 128), WithAlpha(primaryColor, 0)]);
            gradient.SetOrientation(GradientDrawable.Orientation.TopBottom);
            view.FindViewById<View>(Resource.Id.gradient).Background = gradient;
            return view;
        }
    }
}

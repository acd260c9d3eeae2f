/*
 * Styles a post screen according to whether its view model is editing: the back icon, the toolbar
 * and status bar colour, and the options menu all branch on the same IsEditing flag. OnCreateView
 * sets the title and colours, and asks for an options menu so that OnCreateOptionsMenu runs later.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Droid.Common.UI;

namespace RenvaRex.Droid.Views.Post
{
    public abstract class BasePostFragment<T> : BaseFragment<T>, View.IOnClickListener where T : PostBaseViewModel
    {
        protected Toolbar _toolbar;

        /// <summary>
        /// Editing uses a dark back arrow; otherwise the base fragment's icon is kept.
        /// </summary>
        public override int BackIconResId => ViewModel.IsEditing ? Resource.Drawable.back_arrow_dark : base.BackIconResId;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            SupportActionBar.Title = ViewModel.ViewName;
            // Without this flag Android never calls OnCreateOptionsMenu for this fragment.
            HasOptionsMenu = true;
            if (ViewModel.IsEditing)
            {
                var color = new Color(24, 24, 24);
                _toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
                _toolbar.SetBackgroundColor(color);
                // Setting the status bar colour needs Lollipop or later, and the window must draw
                // the system bar background for the colour to show.
                if ((int) Build.VERSION.SdkInt >= (int) BuildVersionCodes.Lollipop)
                {
                    Activity.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                    Activity.Window.SetStatusBarColor(color);
                }
            }
            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clearing first removes items already in the menu, so only the one menu chosen below
            // is shown.
            menu?.Clear();
            if (ViewModel.IsEditing)
            {
                inflater.Inflate(Resource.Menu.toolbar_menu, menu);
                return;
            }
            inflater.Inflate(Resource.Menu.toolbar_add_post_menu, menu);
        }
    }
}

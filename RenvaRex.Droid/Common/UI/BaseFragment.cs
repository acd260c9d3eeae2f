using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using RenvaRex.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace RenvaRex.Droid.Common.UI
{
    /// <summary>
    /// Base fragment of the app's screens: an MvvmCross fragment of its view model that inflates
    /// the layout of GetViewResourceId through its binding context. Its toolbar navigation button
    /// (and any view it is the click listener of) runs the view model's BackCommand.
    /// </summary>
    public abstract class BaseFragment<TViewModel> : MvxFragment<TViewModel>, View.IOnClickListener
        where TViewModel : BaseViewModel
    {
        /// <summary>
        /// The navigation icon CreateToolbar gives the toolbar.
        /// </summary>
        public virtual int BackIconResId => Resource.Drawable.ic_back_white;

        /// <summary>
        /// The fragment's binding context, which inflates with the host activity's inflater.
        /// </summary>
        public new IMvxAndroidBindingContext BindingContext => (IMvxAndroidBindingContext)base.BindingContext;

        /// <summary>
        /// The host activity's action bar, once a toolbar was made the action bar.
        /// </summary>
        protected ActionBar SupportActionBar => (Activity as AppCompatActivity)?.SupportActionBar;

        protected abstract int GetViewResourceId();

        /// <summary>
        /// Inflates the layout with bindings, then lets PopulateChildViews find its views.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(GetViewResourceId(), container, false);
            PopulateChildViews(view);
            return view;
        }

        /// <summary>
        /// Called with the inflated layout before OnCreateView returns it.
        /// </summary>
        protected virtual void PopulateChildViews(View view)
        {
        }

        /// <summary>
        /// Makes the layout's toolbar (Resource.Id.toolbar in view) the host activity's action bar.
        /// With a back button, its navigation button shows BackIconResId, gets the automation id
        /// imgBackResId and runs OnClick. Returns null when the layout has no toolbar.
        /// </summary>
        protected Toolbar CreateToolbar(View view, string imgBackResId = null, bool showBackButton = true)
        {
            var toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            if (toolbar == null)
            {
                return null;
            }

            (Activity as AppCompatActivity)?.SetSupportActionBar(toolbar);
            if (showBackButton)
            {
                toolbar.SetNavigationIcon(BackIconResId);
                toolbar.NavigationContentDescription = imgBackResId;
                toolbar.SetNavigationOnClickListener(this);
            }

            return toolbar;
        }

        /// <summary>
        /// The back button: closes the screen through the view model's BackCommand.
        /// </summary>
        public virtual void OnClick(View v)
        {
            ViewModel?.BackCommand?.Execute();
        }

        /// <summary>
        /// An item click of a list this fragment listens to; nothing by default.
        /// </summary>
        public virtual void OnItemClick(AdapterView parent, View view, int position, long id)
        {
        }
    }
}

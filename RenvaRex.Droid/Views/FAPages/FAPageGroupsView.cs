/*
 * A groups-list fragment for the FAPageGroupsViewModel, shown inside the navigation container and
 * kept on the back stack, with actions on and pagination off; its bindings are set up only once it
 * first becomes visible.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.ViewModels.FAPages;
using RenvaRex.Droid.Lists;
using RenvaRex.Droid.Views.Groups.Fragments;
using Google.Android.Material.TextField;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace RenvaRex.Droid.Views.FAPages
{
    [MvxFragmentPresentation(typeof(Core.ViewModels.NavigationContainerViewModel), AddToBackStack = true)]
    public class FAPageGroupsView : GroupsListFragment<FAPageGroupsViewModel>, View.IOnClickListener
    {
        protected override bool AllowAction
        {
            get
            {
                return true;
            }
        }

        protected override bool UsePagination
        {
            get
            {
                return false;
            }
        }

        protected override void OneTimeWhenVisible()
        {
            base.OneTimeWhenVisible();

            // Calling base.Bind directly runs the parent's binding, which the empty override below
            // turns into a no-op for every virtual call.
            base.Bind();
        }

        protected override void Bind()
        {
        }
    }
}

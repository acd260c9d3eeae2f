using System.Windows.Input;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.MyProfile.Adapters
{
    /// <summary>
    /// Rows of the membership benefits (features, discounts, members-only clubs); a tapped row runs
    /// ItemSelectedCommand with its item.
    /// </summary>
    public class MyMembershipAdapter : MvxRecyclerAdapter
    {
        public MyMembershipAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
            ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.view_my_membership_item);
        }

        public ICommand ItemSelectedCommand
        {
            get => ItemClick;
            set => ItemClick = value;
        }
    }
}

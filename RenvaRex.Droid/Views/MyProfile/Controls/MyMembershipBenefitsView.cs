/*
 * Shows three lists of membership benefits, each under a header whose text is bound to a title on
 * the view model. Once the layout is inflated, OnInflateCompleted looks up the three headers and
 * three recycler views, gives each list its own auto-measuring layout manager and its own
 * MyMembershipAdapter, then calls Bind. Bind ties each header's text to a title, and each
 * adapter's items and item-selected command to the matching view model collection and command.
 * Bind has to run last, because every binding targets a field that OnInflateCompleted assigns.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using RenvaRex.Core.ViewModels.MyProfile.Components;
using RenvaRex.Droid.Lists.Utilities;
using RenvaRex.Droid.Views.CustomMvx;
using RenvaRex.Droid.Views.MyProfile.Adapters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Android.Runtime;

namespace RenvaRex.Droid.Views.MyProfile.Controls
{
    public class MyMembershipBenefitsView : MvxLinearControl<IMyMembershipBenefitsViewModelComponent>
    {
        private TextView _vipFeaturesHeader;
        private TextView _membershipDiscountsHeader;
        private TextView _membersOnlyClubHeader;

        private MvxRecyclerView _vipFeaturesRecyclerView;
        private MvxRecyclerView _membershipDiscountsRecyclerView;
        private MvxRecyclerView _membersOnlyClubRecyclerView;

        /// <summary>
        /// Each list has its own adapter because each adapter's ItemsSource and ItemSelectedCommand
        /// are bound to a different collection and command.
        /// </summary>
        private MyMembershipAdapter _vipFeaturesAdapter;
        private MyMembershipAdapter _myMembershipDiscountsAdapter;
        private MyMembershipAdapter _membersOnlyClubAdapter;

        /// <summary>
        /// The layout resource goes to the base control, and the header and list ids looked up
        /// later must exist in that layout.
        /// </summary>
        public MyMembershipBenefitsView(Context context, IAttributeSet attrs) : base(Resource.Layout.my_membership_benefits_control, context, attrs)
        {
        }

        /// <summary>
        /// This is the Xamarin.Android constructor the runtime uses to wrap an existing Java
        /// object, so it must stay even though app code never calls it.
        /// </summary>
        protected MyMembershipBenefitsView(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnInflateCompleted()
        {
            // The base runs first so that its setup is done before the child views are looked up.
            base.OnInflateCompleted();

            _vipFeaturesHeader = FindViewById<TextView>(Resource.Id.vip_features_header);
            _membershipDiscountsHeader = FindViewById<TextView>(Resource.Id.membership_discounts_header);
            _membersOnlyClubHeader = FindViewById<TextView>(Resource.Id.memberships_only_club_header);

            _vipFeaturesRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.vip_features_recycler_view);
            // Auto-measure lets the list size itself to its items, so it can sit inside another
            // scrolling parent instead of scrolling on its own.
            var vipFeaturesLayoutManager = new NestedRecyclerViewLinearLayoutManager(Context)
            {
                AutoMeasureEnabled = true,
            };
            _vipFeaturesRecyclerView.SetLayoutManager(vipFeaturesLayoutManager);
            // The adapter takes the control's binding context, so item views bind through the same
            // context as the control.
            _vipFeaturesAdapter = new MyMembershipAdapter(AndroidBindingContext);
            _vipFeaturesRecyclerView.SetAdapter(_vipFeaturesAdapter);

            _membershipDiscountsRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.membership_discounts_recycler_view);
            var myMembershipDiscountsLayoutManager = new NestedRecyclerViewLinearLayoutManager(Context)
            {
                AutoMeasureEnabled = true,
            };
            _membershipDiscountsRecyclerView.SetLayoutManager(myMembershipDiscountsLayoutManager);
            _myMembershipDiscountsAdapter = new MyMembershipAdapter(AndroidBindingContext);
            _membershipDiscountsRecyclerView.SetAdapter(_myMembershipDiscountsAdapter);

            _membersOnlyClubRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.memberships_only_club_recycler_view);
            var membersOnlyClubLayoutManager = new NestedRecyclerViewLinearLayoutManager(Context)
            {
                AutoMeasureEnabled = true,
            };
            _membersOnlyClubRecyclerView.SetLayoutManager(membersOnlyClubLayoutManager);
            _membersOnlyClubAdapter = new MyMembershipAdapter(AndroidBindingContext);
            _membersOnlyClubRecyclerView.SetAdapter(_membersOnlyClubAdapter);

            // Bind comes last because the binding set targets the header and adapter fields
            // assigned above.
            Bind();
        }

        private void Bind()
        {
            var bindingSet = this.CreateBindingSet<MyMembershipBenefitsView, IMyMembershipBenefitsViewModelComponent>();

            bindingSet.Bind(_vipFeaturesHeader)
                .For(v => v.Text)
                .To(vm => vm.VipFeaturesTitle);

            bindingSet.Bind(_membershipDiscountsHeader)
                .For(v => v.Text)
                .To(vm => vm.MembershipDiscountsTitle);

            bindingSet.Bind(_membersOnlyClubHeader)
                .For(v => v.Text)
                .To(vm => vm.MembersOnlyClubTitle);

            // The adapter properties are named with nameof, so renaming one breaks the build
            // instead of the binding failing silently at runtime.
            bindingSet.Bind(_vipFeaturesAdapter)
                .For(nameof(_vipFeaturesAdapter.ItemsSource))
                .To(vm => vm.VipFeatures);

            bindingSet.Bind(_vipFeaturesAdapter)
                .For(nameof(_vipFeaturesAdapter.ItemSelectedCommand))
                .To(vm => vm.VipFeatureItemSelectedCommand);

            bindingSet.Bind(_myMembershipDiscountsAdapter)
                .For(nameof(_myMembershipDiscountsAdapter.ItemsSource))
                .To(vm => vm.MembershipDiscounts);

            bindingSet.Bind(_myMembershipDiscountsAdapter)
                .For(nameof(_myMembershipDiscountsAdapter.ItemSelectedCommand))
                .To(vm => vm.DiscountItemSelectedCommand);

            bindingSet.Bind(_membersOnlyClubAdapter)
                .For(nameof(_membersOnlyClubAdapter.ItemsSource))
                .To(vm => vm.MembersOnlyClub);

            bindingSet.Bind(_membersOnlyClubAdapter)
                .For(nameof(_membersOnlyClubAdapter.ItemSelectedCommand))
                .To(vm => vm.ExclusiveClubItemSelectedCommand);

            // None of the bindings above take effect until Apply is called.
            bindingSet.Apply();
        }
    }
}

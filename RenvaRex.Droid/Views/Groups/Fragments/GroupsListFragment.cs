using Android.Views;
using Android.Widget;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Views.Groups.Adapters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Visibility;

namespace RenvaRex.Droid.Views.Groups.Fragments
{
    /// <summary>
    /// Base fragment of the group lists: the view model's groups in a list that asks for more as it
    /// reaches its end, and the empty-state message with its optional action.
    /// </summary>
    public abstract class GroupsListFragment<T> : BaseFragment<T> where T : GroupsListViewModel
    {
        private MvxRecyclerView _list;
        private GroupsListAdapter _adapter;
        private TextView _messageTitle;
        private TextView _messageText;
        private Button _messageAction;
        private bool _wasVisible;

        /// <summary>
        /// Whether the empty-state message offers its action.
        /// </summary>
        protected virtual bool AllowAction => false;

        /// <summary>
        /// Whether reaching the end of the list asks for the next page.
        /// </summary>
        protected virtual bool UsePagination => true;

        protected override int GetViewResourceId() => Resource.Layout.fragment_groups_list;

        protected override void PopulateChildViews(View view)
        {
            base.PopulateChildViews(view);

            _list = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _adapter = new GroupsListAdapter((IMvxAndroidBindingContext)BindingContext);
            _list.Adapter = _adapter;

            _messageTitle = view.FindViewById<TextView>(Resource.Id.message_title);
            _messageText = view.FindViewById<TextView>(Resource.Id.message_text);
            _messageAction = view.FindViewById<Button>(Resource.Id.message_action);

            Bind();
        }

        public override void OnResume()
        {
            base.OnResume();

            if (!_wasVisible)
            {
                _wasVisible = true;
                OneTimeWhenVisible();
            }
        }

        /// <summary>
        /// Called the first time the fragment is shown.
        /// </summary>
        protected virtual void OneTimeWhenVisible()
        {
        }

        /// <summary>
        /// Binds the list and the empty-state message to the view model; called once the views are found.
        /// </summary>
        protected virtual void Bind()
        {
            var set = this.CreateBindingSet<GroupsListFragment<T>, T>();

            set.Bind(_adapter).For(a => a.ItemsSource).To(vm => vm.Items);
            set.Bind(_adapter).For(a => a.ItemClick).To(vm => vm.ItemSelectedCommand);
            if (UsePagination)
            {
                set.Bind(_adapter).For(a => a.RequestMoreDataCommand).To(vm => vm.RequestMoreDataCommand);
            }

            set.Bind(_messageTitle).For("Visibility").To(vm => vm.ShowMessage).WithConversion<MvxVisibilityValueConverter>();
            set.Bind(_messageTitle).To(vm => vm.MessageTitle);
            set.Bind(_messageText).For("Visibility").To(vm => vm.ShowMessage).WithConversion<MvxVisibilityValueConverter>();
            set.Bind(_messageText).To(vm => vm.MessageText);
            if (AllowAction)
            {
                set.Bind(_messageAction).For("Visibility").To(vm => vm.ShowMessageAction).WithConversion<MvxVisibilityValueConverter>();
                set.Bind(_messageAction).For(v => v.Text).To(vm => vm.MessageActionTitle);
                set.Bind(_messageAction).For("Click").To(vm => vm.MessageActionCommand);
            }
            else
            {
                _messageAction.Visibility = ViewStates.Gone;
            }

            set.Apply();
        }
    }
}

using System.Windows.Input;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Lists.Adapters
{
    /// <summary>
    /// Recycler adapter of a paged list: showing its last row asks for the next page through
    /// RequestMoreDataCommand.
    /// </summary>
    public class RequestMoreListAdapter : MvxRecyclerAdapter
    {
        public RequestMoreListAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        /// <summary>
        /// Run when the last row is shown, when it can run.
        /// </summary>
        public ICommand RequestMoreDataCommand { get; set; }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            if (position == ItemCount - 1 && RequestMoreDataCommand?.CanExecute(null) == true)
            {
                RequestMoreDataCommand.Execute(null);
            }
        }
    }
}

using Android.Views;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Home.ViewHolders
{
    /// <summary>
    /// Base of the feed rows that fill their views from their item in code: Bind runs each time the
    /// row gets an item.
    /// </summary>
    public abstract class FeedItemBaseViewHolder<T> : MvxRecyclerViewHolder where T : class
    {
        protected FeedItemBaseViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            context.DataContextChanged += (sender, e) => Bind();
        }

        /// <summary>
        /// The row's item, or null when it has none or another kind.
        /// </summary>
        protected T Item => DataContext as T;

        /// <summary>
        /// Fills the row's views from Item.
        /// </summary>
        protected virtual void Bind()
        {
        }
    }
}

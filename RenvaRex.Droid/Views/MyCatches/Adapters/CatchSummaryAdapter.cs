using System;
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace RenvaRex.Droid.Views.MyCatches.Adapters
{
    /// <summary>
    /// Grid adapter of catch summaries that tells its owner when the whole list starts over: a new
    /// items source or a reset of the current one.
    /// </summary>
    public class CatchSummaryAdapter : MvxAdapter
    {
        public CatchSummaryAdapter(Context context, IMvxBindingContext bindingContext)
            : base(context, (IMvxAndroidBindingContext)bindingContext)
        {
        }

        /// <summary>
        /// Raised after the list started over.
        /// </summary>
        public event Action CollectionReset;

        protected override void SetItemsSource(IEnumerable value)
        {
            base.SetItemsSource(value);
            CollectionReset?.Invoke();
        }

        protected override void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsSourceCollectionChanged(sender, e);
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                CollectionReset?.Invoke();
            }
        }
    }
}

using System;
using System.Collections.Specialized;
using System.Windows.Input;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Lists.Adapters
{
    /// <summary>
    /// Recycler adapter whose owner hears of each change of the items source just before and just
    /// after the list applies it.
    /// </summary>
    public class ListAdapter : MvxRecyclerAdapter
    {
        public ListAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        /// <summary>
        /// Called with a change before the list shows it.
        /// </summary>
        public Action<NotifyCollectionChangedEventArgs> DataSetWillChange { get; set; }

        /// <summary>
        /// Called with a change after the list shows it.
        /// </summary>
        public Action<NotifyCollectionChangedEventArgs> DataSetChanged { get; set; }

        /// <summary>
        /// Run with the item of a tapped row.
        /// </summary>
        public ICommand ItemSelectedCommand
        {
            get => ItemClick;
            set => ItemClick = value;
        }

        protected override void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DataSetWillChange?.Invoke(e);
            base.OnItemsSourceCollectionChanged(sender, e);
            DataSetChanged?.Invoke(e);
        }
    }
}

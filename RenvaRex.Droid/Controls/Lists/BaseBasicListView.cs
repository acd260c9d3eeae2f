/*
 * Hosts a vertical RecyclerView inside a LinearLayout and exposes its items, placeholder image and
 * item-selected command as properties that forward to an adapter supplied by the subclass. Every
 * constructor runs Initialize, which asks the subclass for that adapter and wires it to the
 * RecyclerView. Setting ItemsList also sizes the RecyclerView so that all rows are laid out at
 * once.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using MvvmCross.Commands;
using System;
using AndroidX.Core.View;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Utilities.Extensions;

namespace RenvaRex.Droid.Controls.Lists
{
    /// <summary>
    /// The constraint ties TCollection to the nested CollectionSource of this same specialization,
    /// so a subclass's adapter always holds the same item type T.
    /// </summary>
    public abstract class BaseBasicListView<T, TCollection> : LinearLayout where T : class where TCollection : BaseBasicListView<T, TCollection>.CollectionSource
    {
        RecyclerView _recyclerView;

        protected TCollection _source;

        /// <summary>
        /// Called from Initialize while the base constructor chain is still running, before any
        /// subclass constructor body, so implementations cannot rely on fields assigned there.
        /// </summary>
        protected abstract TCollection CreateCollectionSource();

        public IList<T> ItemsList
        {
            get => _source.Items;
            set
            {
                _source.Items = value;
                // The list is made tall enough for every row instead of scrolling internally;
                // RequestLayout is needed because editing LayoutParameters alone does not trigger
                // a new measure pass.
                _recyclerView.LayoutParameters.Height = CalculateListHeight(value);
                _recyclerView.RequestLayout();
            }
        }

        public IMvxCommand<int> ItemSelectedCommand
        {
            get => _source.ItemSelectedCommand;
            set => _source.ItemSelectedCommand = value;
        }

        public int ImagePlaceholder
        {
            get => _source.ImagePlaceholder;
            set => _source.ImagePlaceholder = value;
        }

        public BaseBasicListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        public BaseBasicListView(Context context) : base(context)
        {
            Initialize();
        }

        public BaseBasicListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public BaseBasicListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            _source = CreateCollectionSource();

            var linearLayoutManager = new LinearLayoutManager(Context);

            _recyclerView = new RecyclerView(Context);
            _recyclerView.SetLayoutManager(linearLayoutManager);
            _recyclerView.SetAdapter(_source);
            // The RecyclerView's size changes only through the ItemsList setter, which requests
            // layout itself.
            _recyclerView.HasFixedSize = true;
            _recyclerView.AddItemDecoration(new FAListDividerItemDecoration(Context));

            ViewCompat.SetNestedScrollingEnabled(_recyclerView, true);

            AddView(_recyclerView, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
        }

        /// <summary>
        /// A null list gives 0; four items give 4 × 90.Dp2Pixel() pixels. Subclasses with other row
        /// heights override this.
        /// </summary>
        protected virtual int CalculateListHeight(IList<T> itemsList)
        {
            return (itemsList?.Count ?? default) * 90.Dp2Pixel();
        }

        /// <summary>
        /// Holds the state shared by all list adapters here; subclasses supply view-holder creation
        /// and binding.
        /// </summary>
        public abstract class CollectionSource : RecyclerView.Adapter
        {
            IList<T> _items;

            public int ImagePlaceholder { get; set; }

            public IList<T> Items
            {
                get => _items;
                set
                {
                    _items = value;
                    // Assigning null skips NotifyDataSetChanged, so rows already on screen stay
                    // until some later notification even though ItemCount becomes 0.
                    if (value != null)
                        NotifyDataSetChanged();
                }
            }

            public IMvxCommand<int> ItemSelectedCommand { get; set; }

            /// <summary>
            /// A null list counts as zero items.
            /// </summary>
            public override int ItemCount => _items?.Count ?? 0;

            protected CollectionSource()
            {
            }
        }
    }
}

/*
 * Hosts a RecyclerView inside a LinearLayout and lets subclasses supply the adapter that draws
 * rows of type T. Every constructor runs Initialize, which asks the subclass for its
 * CollectionSource and wires it to a vertical RecyclerView with dividers. ItemsList,
 * ItemSelectedCommand and ImagePlaceholder pass straight through to that adapter. Setting
 * ItemsList also resizes the list to a height derived from the item count, so the list does not
 * scroll on its own.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;

namespace RenvaRex.Droid.Controls.Lists
{
    public abstract class BaseBasicListView<T> : LinearLayout where T : class
    {
        RecyclerView _recyclerView;
        CollectionSource _source;

        /// <summary>
        /// Called from Initialize during the base constructor, so an override runs before the
        /// subclass constructor body and cannot rely on subclass fields set there.
        /// </summary>
        protected abstract CollectionSource CreateCollectionSource();

        public IList<T> ItemsList
        {
            get { return _source.Items; }
            // Setting null clears the items without notifying the adapter, and the height becomes
            // zero.
            set
            {
                _source.Items = value;
                // The height is set here because HasFixedSize tells the RecyclerView that adapter
                // changes never change its size.
                _recyclerView.LayoutParameters.Height = CalculateListHeight(value);
                _recyclerView.RequestLayout();
            }
        }

        public IMvxCommand<int> ItemSelectedCommand
        {
            get { return _source.ItemSelectedCommand; }
            set { _source.ItemSelectedCommand = value; }
        }

        public int ImagePlaceholder
        {
            get { return _source.ImagePlaceholder; }
            set { _source.ImagePlaceholder = value; }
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

        void Initialize()
        {
            _source = CreateCollectionSource();

            LinearLayoutManager layoutManager = new LinearLayoutManager(Context);
            _recyclerView = new RecyclerView(Context);
            _recyclerView.SetLayoutManager(layoutManager);
            _recyclerView.SetAdapter(_source);
            _recyclerView.HasFixedSize = true;
            _recyclerView.AddItemDecoration(new FAListDividerItemDecoration(Context));
            // Nested scrolling stays on, so scroll gestures can be passed to a scrolling parent.
            ViewCompat.SetNestedScrollingEnabled(_recyclerView, true);
            AddView(_recyclerView, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
        }

        protected virtual int CalculateListHeight (IList<T> itemsList)
        {
            // Each row is assumed to be 90 dp tall: three items give three times 90.Dp2Pixel()
            // pixels, and a null list gives 0.
            return (itemsList?.Count ?? 0) * 90.Dp2Pixel();
        }

        /// <summary>
        /// Shared adapter base: it holds the item list, the placeholder and the selection command,
        /// and subclasses add the view holder code.
        /// </summary>
        protected abstract class CollectionSource : RecyclerView.Adapter
        {
            IList<T> _items;

            public int ImagePlaceholder { get; set; }

            public IList<T> Items
            {
                get { return _items; }
                set
                {
                    _items = value;
                    // Only a non-null list triggers a full rebind; ItemCount reports 0 for null.
                    if (value != null) NotifyDataSetChanged();
                }
            }

            public IMvxCommand<int> ItemSelectedCommand { get; set; }

            public override int ItemCount => _items?.Count ?? 0;
        }
    }
}

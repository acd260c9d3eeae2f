/*
 * Binds one selected-entity row to its SelectedEntitiesListModel: the title text, an optional
 * image, and a remove action. The bindings are deferred with DelayBind until the holder has a
 * DataContext. Tapping the remove view runs the model's RemoveCommand with the model itself as the
 * argument.
 */
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Droid.Utilities.Images;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using MvvmCross.Binding.BindingContext;

namespace RenvaRex.Droid.Controls.SelectedEntities
{
    public class SelectedEntitiesListViewHolder : MvxRecyclerViewHolder
    {
        ImageView _imageView;
        TextView _titleTextView;
        TextView _removeView;
        MediaLoader _imageLoader;

        public Media Image
        {
            get
            {
                return _imageLoader.Image;
            }

            set
            {
                _imageLoader.Image = value;
                // The image view is hidden when there is no image, so rows without one show only
                // the title.
                _imageView.Visibility = value == null ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public SelectedEntitiesListViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            _imageView = itemView.FindViewById<ImageView>(Resource.Id.taggedUserListItemImageView);
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.taggedUserListItemNameView);
            _removeView = itemView.FindViewById<TextView>(Resource.Id.taggedUserListItemRemoveView);

            // The loader is sized for a 60-unit container converted by ToDIP.
            _imageLoader = new MediaLoader.Builder()
                .SetContainerWidth(60.ToDIP(itemView.Context.Resources))
                .SetImageView(_imageView)
                .Create();

            // The binding set and click subscription are built once, the first time a DataContext
            // arrives, and rebinding after that reuses them.
            this.DelayBind(() =>
            {
                _removeView.Click += RemoveView_Click;
                var set = this.CreateBindingSet<SelectedEntitiesListViewHolder, SelectedEntitiesListModel>();
                set.Bind(_titleTextView).To(m => m.Title);
                set.Bind(this).For(v => v.Image).To(m => m.Image);
                set.Apply();
            });
        }

        private void RemoveView_Click(object sender, EventArgs e)
        {
            var item = DataContext as SelectedEntitiesListModel;
            // Runs only when a model is bound and its command exists and allows execution.
            if (item?.RemoveCommand?.CanExecute(item) == true)
            {
                item?.RemoveCommand?.Execute(item);
            }
        }
    }
}

/*
 * Adapter for picking media: each cell is bound to a Media item, whose image or video is shown
 * through a MediaLoader created once per cell. Setting SelectedMediaItems refreshes every cell.
 * Cells whose media is in that list get a border and a 1-based number giving its place in the
 * selection order.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Droid.Controls.Medias;
using RenvaRex.Droid.Utilities.Images;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using Color = System.Drawing.Color;

namespace RenvaRex.Droid.Views.Medias.Adapters
{
    public class MediaPickerAdapter : MvxAdapter
    {
        private Context _context;
        private IList<Media> _selectedMediaItems;

        /// <summary>
        /// Replacing the list redraws all cells; changing items inside the same list does not by
        /// itself notify the adapter.
        /// </summary>
        public IList<Media> SelectedMediaItems
        {
            get => _selectedMediaItems;
            set
            {
                _selectedMediaItems = value;
                NotifyDataSetChanged();
            }
        }

        public MediaPickerAdapter(Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {
            this._context = context;
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            var media = dataContext as Media;
            // The templateId argument is ignored; every cell uses the media picker item layout.
            var bindableView = base.GetBindableView(convertView, media, parent, Resource.Layout.view_media_picker_item);

            var indexTextView = bindableView.FindViewById<TextView>(Resource.Id.index);
            var selectionLayout = bindableView.FindViewById<RelativeLayout>(Resource.Id.selection);

            if (this._selectedMediaItems != null)
            {
                if (this._selectedMediaItems.Contains(media))
                {
                    selectionLayout.Background = ContextCompat.GetDrawable(this.Context, Resource.Drawable.chart_border_streak_100);
                    indexTextView.Visibility = ViewStates.Visible;
                    // Position in the selection list plus one, e.g. the third media picked shows
                    // 3.
                    indexTextView.Text = (this._selectedMediaItems.IndexOf(media) + 1).ToString();
                    return bindableView;
                }

                // Unselected cells are reset, since a recycled view may still carry another cell's
                // marking.
                selectionLayout.Background = null;
                indexTextView.Visibility = ViewStates.Gone;
            }

            return bindableView;
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            var bindableView = base.CreateBindableView(dataContext, parent, templateId);
            var contentView = bindableView.Content;

            var thumbnail = contentView.FindViewById<ImageView>(Resource.Id.thumbnail);
            var videoView = contentView.FindViewById<VideoIndicatorView>(Resource.Id.videoIndicatorView);

            // One loader per created cell; it draws into the thumbnail and the video indicator.
            var mediaLoader = new MediaLoader.Builder()
                .SetImageView(thumbnail)
                .SetVideoView(videoView)
                .Create();
            
            var set = ((IMvxBindingContextOwner) bindableView).CreateBinding(mediaLoader);
            // The loader's Image is bound to the whole Media data context, so when a recycled cell
            // gets new media the binding updates the loader.
            set.For(c => c.Image).To((Media c) => c);

            set.Apply();
            return bindableView;
        }

        protected override void SetItemsSource(System.Collections.IEnumerable value)
        {
            base.SetItemsSource(value);
        }
    }
}

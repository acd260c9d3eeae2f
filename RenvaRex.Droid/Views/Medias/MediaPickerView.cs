/*
 * Runs a media picker screen that lets the user choose photos and videos from a grid, or capture
 * new ones with the camera, and keeps the chosen items in the view model's SelectedMediaItems.
 * Grid taps, camera captures, UCrop crops and trims from VideoTrimmerView all end in
 * OnActivityResult or OnItemClick, then pass through SelectMedia. SelectMedia checks the item
 * limit, minimum width, photo aspect ratio and video duration before adding an item, and may send
 * the item back to cropping or trimming instead. _editingMedia marks a selected item that a
 * pending crop or trim result will replace. _newMediaFileContentUri is kept across fragment
 * recreation through the saved state, and UIAdjustment rebuilds the thumbnail strip after each
 * change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Com.Google.Android.Exoplayer2.Offline;
using Com.Pellavex.Ucrop;
using RenvaRex.Core;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Views;
using RenvaRex.Droid.Views.Medias.Adapters;
using RenvaRex.Droid.Brands;
using RenvaRex.Core.Enums;
using RenvaRex.Droid.Utilities;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Droid.Services.MediaUploader.Helpers;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.ViewModels;
using AndroidX.Fragment.App;
using static Android.Widget.AdapterView;
using RenvaRex.Droid.Controls.Medias;
using RenvaRex.Core.ViewModels.FullScreenImageGallery;
using RenvaRex.Droid.Views.Medias.VideoTrimmer;
using MvvmCross.Binding;
using Microsoft.Maui.ApplicationModel;
using AndroidUri = Android.Net.Uri;

namespace RenvaRex.Droid.Views.Medias
{
    /// <summary>
    /// MvvmCross shows this fragment inside the activity that hosts NavigationContainerViewModel
    /// and adds it to the back stack, so Back returns to the previous screen.
    /// </summary>
    [MvxFragmentPresentation(AddToBackStack = true, ActivityHostViewModelType = typeof(NavigationContainerViewModel))]
    public class MediaPickerView : BaseFragment<MediaPickerViewModel>, IOnItemClickListener, View.IOnClickListener
    {
        #region Constants

        /// <summary>
        /// Request code for camera photo capture. OnActivityResult and
        /// StartCaptureActivityForResult compare against it, and it must differ from the video
        /// code, UCrop.RequestCrop and the trim code 70.
        /// </summary>
        private readonly int REQUEST_TAKE_PHOTO = 1;
        /// <summary>
        /// Request code for camera video capture. OnActivityResult uses it to choose
        /// MediaTypes.Video and to read the captured Uri from the result intent.
        /// </summary>
        private readonly int REQUEST_VIDEO_CAPTURE = 2;

        /// <summary>
        /// Extra key under which TriggerVideoTrimming passes the video's id or path to
        /// VideoTrimmerView.
        /// </summary>
        public const string EXTRA_VIDEO_PATH = "EXTRA_VIDEO_PATH";

        /// <summary>
        /// A photo whose Size.AspectRatio is below this is reported as too tall and offered a 1:2
        /// crop; for example 0.40 &lt; 0.48 triggers the prompt, while 0.50 passes.
        /// </summary>
        private const double PORTRAIT_ASPECT_LIMIT = 0.48;
        /// <summary>
        /// A photo whose Size.AspectRatio is above this is reported as too wide and offered a 2:1
        /// crop; for example 2.10 triggers the prompt, while 2.00 passes.
        /// </summary>
        private const double LANDSCAPE_ASPECT_LIMIT = 2.06;

        /// <summary>
        /// Bundle key under which OnSaveInstanceState stores the capture Uri and OnCreate reads it
        /// back.
        /// </summary>
        private readonly string NEW_MEDIA_FILE_PATH = "NEW_MEDIA_FILE_PATH";

        #endregion Constants

        #region Variables

        /// <summary>
        /// Tappable rows that start photo and video capture. Their Click handlers are attached in
        /// OnResume and removed in OnPause, so each resume registers them exactly once.
        /// </summary>
        private LinearLayout _lnrCameraView, _lnrVideoView;
        /// <summary>
        /// Container inside the horizontal scroll view that UIAdjustment clears and refills with
        /// one thumbnail per selected item.
        /// </summary>
        private LinearLayout _llAddView;

        private MediaPickerAdapter _adapter;
        private MvxGridView _grdView;
        private TextView _noMediaMessage;

        private ImageButton _btnRight;
        /// <summary>
        /// Media store row that the camera writes a photo into, created before capture. For videos
        /// it is replaced by the Uri the capture returns.
        /// </summary>
        private AndroidUri _newMediaFileContentUri;
        /// <summary>
        /// Positions recorded next to each selection. UnselectMedia removes the first entry equal
        /// to a position value, not the entry at that index.
        /// </summary>
        public List<int> SelectedMediaItemsIndexPath = new List<int>();

        /// <summary>
        /// Item that a pending crop or trim result should replace. SelectMedia removes it from
        /// SelectedMediaItems before adding the result, and a cancelled crop or trim clears it.
        /// </summary>
        private Media _editingMedia;

        private LinearLayout _messageView;
        private LinearLayout _contentContainer;

        /// <summary>
        /// Resolved on first access. It is used only for the video duration alert in SelectMedia.
        /// </summary>
        private readonly LazyResolve<IUserInteraction> _userInteraction = new LazyResolve<IUserInteraction>();

        private bool _hasEnoughPermissions;
        private bool _showMessage;

        private IMediaLibrary _mediaLibrary;

        /// <summary>
        /// Bound one-way from ViewModel.ShowMessage. The setter chooses the message text and shows
        /// or collapses the content container.
        /// </summary>
        public bool ShowMessage
        {
            get
            {
                return _showMessage;
            }
            set
            {
                _showMessage = value;

                // The permission message takes precedence over the empty-library message. If
                // permissions are granted and media exists, the current text is left unchanged.
                if (_showMessage && !ViewModel.HasEnoughPermissions)
                {
                    var brand = Mvx.IoCProvider.Resolve<IBrandable>();

                    _noMediaMessage.Text = String.Format(Core.Resources.Strings.MediaPickerNotAuthorizedMessageAndroid, brand.AppName);
                }
                else if (_showMessage && !ViewModel.HasMedia)
                {
                    _noMediaMessage.Text = Core.Resources.Strings.MediaPickerEmptyMessage;
                }

                // The container is collapsed by setting its height to 0 rather than by changing
                // its visibility. Passing true restores WrapContent height.
                var layoutParams = _contentContainer.LayoutParameters;
                layoutParams.Height = value ? ViewGroup.LayoutParams.WrapContent : 0;
                _contentContainer.LayoutParameters = layoutParams;
            }
        }

        #endregion Variables

        #region Methods

        #region Lifecycle

        /// <summary>
        /// Wires the grid to a new MediaPickerAdapter and looks up the child views. It binds the
        /// adapter and ShowMessage to the view model, builds the thumbnail strip and resolves the
        /// media library used by TransformToJpg.
        /// </summary>
        protected override void PopulateChildViews(View view)
        {
            base.PopulateChildViews(view);

            // The adapter shares this fragment's binding context, so its item bindings resolve
            // against the same view model.
            _adapter = new MediaPickerAdapter(Activity, (IMvxAndroidBindingContext)BindingContext);

            _grdView = view.FindViewById<MvxGridView>(Resource.Id.grd);
            _grdView.Adapter = _adapter;
            _grdView.OnItemClickListener = this;

            _btnRight = view.FindViewById<ImageButton>(Resource.Id.btnRight);
            // In picker mode the right button shows a done image; otherwise it shows a cancel
            // image.
            _btnRight.SetImageResource(ViewModel.LaunchedAsPicker ? Resource.Drawable.button_done : Resource.Drawable.button_cancel);

            _lnrCameraView = view.FindViewById<LinearLayout>(Resource.Id.lnrCameraView);
            _lnrVideoView = view.FindViewById<LinearLayout>(Resource.Id.lnrVideoView);

            _llAddView = view.FindViewById<LinearLayout>(Resource.Id.llAddView);

            _noMediaMessage = view.FindViewById<TextView>(Resource.Id.txtNoMedia);
            _messageView = view.FindViewById<LinearLayout>(Resource.Id.messageView);
            _contentContainer = view.FindViewById<LinearLayout>(Resource.Id.content_container);

            var bindingSet = this.CreateBindingSet<MediaPickerView, MediaPickerViewModel>();
            // One-way: the adapter receives the view model's selection list but never writes back
            // to it.
            bindingSet.Bind(_adapter)
                        .For(a => a.SelectedMediaItems)
                        .To(vm => vm.SelectedMediaItems)
                        .OneWay();

            bindingSet.Bind(this)
                        .For(a => a.ShowMessage)
                        .To(vm => vm.ShowMessage)
                        .OneWay();

            // Bindings declared on the set take effect only when Apply is called, so this must
            // follow every Bind call.
            bindingSet.Apply();

            // Screen adjustment
            UIAdjustment(view);

            _mediaLibrary = Mvx.IoCProvider.Resolve<IMediaLibrary>();
        }

        protected override int GetViewResourceId()
        {
            return Resource.Layout.fragment_mediapicker;
        }

        /// <summary>
        /// OnResume runs again when the camera, cropper or trimmer activity returns. Clearing
        /// AutoOpenCamera before opening the camera stops it from reopening on every return.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            _lnrCameraView.Click += OnCapturePhotoView_Click;
            _lnrVideoView.Click += OnCaptureVideoView_Click;

            if (ViewModel.AutoOpenCamera)
            {
                ViewModel.AutoOpenCamera = false;

                OnCapturePhotoView_Click(this, new EventArgs());
            }

            // Screen adjustment
            UIAdjustment();
        }

        /// <summary>
        /// Detaching the handlers here pairs with attaching them in OnResume, so repeated pause and
        /// resume cycles do not stack duplicate handlers.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            _lnrCameraView.Click -= OnCapturePhotoView_Click;
            _lnrVideoView.Click -= OnCaptureVideoView_Click;
        }

        /// <summary>
        /// Handles results for four request codes: photo capture, video capture, UCrop.RequestCrop
        /// and 70 for trimming. The method is async void, so its own try block logs failures from
        /// the awaited steps.
        /// </summary>
        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Check returned code from activity (camera)
            if (resultCode != (int)Result.Ok ||
                (requestCode != REQUEST_TAKE_PHOTO &&
                requestCode != REQUEST_VIDEO_CAPTURE &&
                requestCode != (int)UCrop.RequestCrop &&
                requestCode != 70))
            {
                // A cancelled or failed crop or trim abandons the pending replacement, so the
                // edited item stays selected unchanged.
                if (requestCode == (int)UCrop.RequestCrop || requestCode == 70)
                {
                    _editingMedia = null;
                }

                // UCrop places its error in the result intent, and it is logged here.
                if (requestCode == (int)UCrop.RequestCrop && data != null)
                {
                    Exception exception = new Exception(UCrop.GetError(data).Message);
                    RenvaRexLogger.Instance.Exception(exception);
                }

                // A cancelled or failed photo capture leaves the entry inserted for it empty.
                if (requestCode == REQUEST_TAKE_PHOTO && _newMediaFileContentUri != null)
                {
                    Activity.ContentResolver.Delete(_newMediaFileContentUri, null, null);
                }

                return;
            }

            try
            {
                // The cropped file is turned into image media from the output Uri and the width
                // and height UCrop reports. The position passed is Count - 1; with two items
                // selected, that is 1.
                if (requestCode == (int)UCrop.RequestCrop)
                {
                    var width = UCrop.GetOutputImageWidth(data);
                    var height = UCrop.GetOutputImageHeight(data);
                    var media = MediaStoreReader.CreateImageMedia(UCrop.GetOutput(data).ToString(), width, height);
                    await SelectMedia(media, ViewModel.SelectedMediaItems.Count() - 1);

                    UIAdjustment();
                }
                else if (requestCode == 70)
                {
                    // Not awaited, so this try block does not cover failures inside
                    // OnVideoTrimmedResult.
                    OnVideoTrimmedResult(data).FireAndForget();
                }
                else
                {
                    // Get media code
                    var mediaType = requestCode == REQUEST_TAKE_PHOTO ? MediaTypes.Photo : MediaTypes.Video;

                    if (mediaType == MediaTypes.Video)
                    {
                        // A video capture returns its Uri in the result intent. A photo reuses the
                        // row inserted before capture, which the camera wrote through ExtraOutput.
                        _newMediaFileContentUri = data.Data;
                    }

                    // A null result means the row could not be read as media, and nothing is
                    // selected.
                    var media = MediaStoreReader.GetMedia(mediaType, _newMediaFileContentUri);
                    if (media == null)
                    {
                        return;
                    }

                    // Videos and unedited photos go straight to selection. Otherwise the photo is
                    // cropped first, and the crop comes back here under UCrop.RequestCrop.
                    if (!ViewModel.EditPhotoAfterSelect || mediaType == MediaTypes.Video)
                    {
                        await SelectMedia(media, ViewModel.SelectedMediaItems.Count() - 1);

                        UIAdjustment();
                    }
                    else
                    {
                        await TriggerImageCrop(media, ViewModel.AspectRatio);
                    }
                }
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        #endregion Lifecycle

        #region Actions

        /// <summary>
        /// Reads the trimmed file path from the "VIDEO_TRIMMED_URI" extra and selects the trimmed
        /// video. The strip is then rebuilt on the UI thread because UIAdjustment inflates and
        /// changes views.
        /// </summary>
        private async Task OnVideoTrimmedResult(Intent data)
        {
            var trimmedVideoFilePath = data.GetStringExtra("VIDEO_TRIMMED_URI");

            // Copying the file into the media store runs on a background thread and is not
            // awaited, so selection does not wait for it.
            Task.Run(() => MediaStoreWriter.SaveToMediaStore(trimmedVideoFilePath, MediaTypes.Video))
                .FireAndForget();

            var video = MediaStoreReader.GetMedia(MediaTypes.Video, AndroidUri.Parse(trimmedVideoFilePath));
            if (video == null)
            {
                return;
            }

            await SelectMedia(video, ViewModel.SelectedMediaItems.Count() - 1);

            Activity.RunOnUiThread(() =>
            {
                UIAdjustment();
            });
        }

        /// <summary>
        /// Starts UCrop for a photo, converting it first when its MIME type is neither JPEG nor
        /// PNG. A non-null aspectRatio with positive X and Y fixes the crop shape, and any other
        /// value enables freestyle cropping. The result is expected back in OnActivityResult under
        /// UCrop.RequestCrop.
        /// </summary>
        private async Task TriggerImageCrop(Media originalMedia, AspectRatio aspectRatio)
        {
            if (originalMedia == null || originalMedia.Type != MediaTypes.Photo)
            {
                return;
            }

            var sourceUri = await originalMedia.GetImageLocalUri();
            var format = Context.ContentResolver.GetType(sourceUri);
            if (!IsImageFormatSupported(format))
            {
                // For formats outside JPEG and PNG, the source is replaced by a .jpg copy in the
                // cache directory.
                sourceUri = await TransformToJpg(originalMedia);
            }

            // The output format follows the extension of the last path segment. "IMG_1.PNG" gives
            // "png" and keeps PNG, while a segment with no dot, such as a bare numeric id, yields
            // the whole segment and falls back to JPEG.
            var format2 = sourceUri.LastPathSegment.Split(".").LastOrDefault()?.ToLower();
            var isPng = format2 == "png";

            // A new Guid file name in the cache directory keeps each crop output from overwriting
            // an earlier one.
            var destinationFileName = $"{Guid.NewGuid()}.{(isPng ? "png" : "jpg")}";
            var destinationUri = AndroidUri.FromFile(new Java.IO.File(Context.CacheDir, destinationFileName));

            var ucrop = UCrop.Of(sourceUri, destinationUri);
            var options = new UCrop.Options();

            if (aspectRatio != null && aspectRatio.X > 0 && aspectRatio.Y > 0)
            {
                options.WithAspectRatio(aspectRatio.X, aspectRatio.Y);
            }
            else
            {
                options.SetFreeStyleCropEnabled(true);
            }

            options.SetCompressionFormat(isPng ? Bitmap.CompressFormat.Png : Bitmap.CompressFormat.Jpeg);
            options.SetToolbarColor(ContextCompat.GetColor(Activity, Resource.Color.forrestLight));
            options.SetStatusBarColor(ContextCompat.GetColor(Activity, Resource.Color.forrestLight));
            options.SetToolbarWidgetColor((int)Android.Graphics.Color.White);
            ucrop.WithOptions(options);

            ucrop.Start(Activity);
        }

        /// <summary>
        /// Accepts exactly these two MIME types. A null type, which ContentResolver.GetType returns
        /// when the type is unknown, counts as unsupported.
        /// </summary>
        private bool IsImageFormatSupported(string mimeType)
        {
            return mimeType == "image/jpeg" || mimeType == "image/png";
        }

        /// <summary>
        /// Has the media library write the photo to a new .jpg-named file in the cache directory
        /// and returns that file's Uri for cropping.
        /// </summary>
        private async Task<AndroidUri> TransformToJpg(Media originalMedia)
        {
            var fileName = $"{Guid.NewGuid()}.{"jpg"}";
            var uri = AndroidUri.FromFile(new Java.IO.File(Context.CacheDir, fileName));

            await _mediaLibrary.SaveMediaForUploadAsync(originalMedia, MediaTypes.Photo, uri.Path, default);

            return uri;
        }

        /// <summary>
        /// Rebuilds the selected-media strip from ViewModel.SelectedMediaItems. It does nothing
        /// when no view or required child view is available, and hides the scroll view when nothing
        /// is selected.
        /// </summary>
        public void UIAdjustment(View view = null)
        {
            View v = view ?? View;
            if (v is null)
            {
                return;
            }

            HorizontalScrollView scrollView = v.FindViewById<HorizontalScrollView>(Resource.Id.horizontalScrollView);
            if (scrollView == null || _llAddView == null || _grdView == null)
            {
                return;
            }

            scrollView.Visibility = ViewModel?.SelectedMediaItems?.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
            // All thumbnails are removed and re-inflated on every call, so the strip order always
            // matches the selection list order.
            _llAddView.RemoveAllViews();

            for (int i = 0, length = ViewModel?.SelectedMediaItems?.Count ?? 0; i < length; i++)
            {
                View mediaView = Activity.LayoutInflater.Inflate(Resource.Layout.listitem_bind_mediapicker_media, null);

                ImageView imgPicture = mediaView?.FindViewById<ImageView>(Resource.Id.imgPicture);
                VideoIndicatorView videoIndicatorView = mediaView?.FindViewById<VideoIndicatorView>(Resource.Id.videoIndicatorView);

                // A layout without imgPicture adds no thumbnail and no click handler for that
                // item.
                if (imgPicture != null)
                {
                    _llAddView.AddView(mediaView);

                    // Thumbnails are loaded for a 110 dp wide container, converted to pixels for
                    // the current screen density.
                    var mediaLoader = new Utilities.Images.MediaLoader.Builder()
                        .SetContainerWidth(110.ToDIP(Resources))
                        .SetImageView(imgPicture)
                        .SetVideoView(videoIndicatorView)
                        .Create();

                    mediaLoader.Image = ViewModel.SelectedMediaItems[i];

                    // The loop variable is copied because a C# for loop shares one variable across
                    // iterations; without the copy, every handler would see the final value of i.
                    var pos = i;
                    imgPicture.Click += (object o, EventArgs args) => OnClick(imgPicture, pos);
                }
            }

            // Redraws the grid so it reflects the current selection.
            _grdView.InvalidateViews();
        }

        /// <summary>
        /// Opens the selected-item dialog with view, replace and remove actions for the item at
        /// position in SelectedMediaItems.
        /// </summary>
        public void OnClick(View v, int position)
        {
            if (v != null)
            {
                Media media = ViewModel.SelectedMediaItems[position];
                Action viewMedia = () => Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ImageViewerViewModel, Media>(media);
                // Replacing marks the item as being edited; SelectMedia later removes it when the
                // cropped or trimmed result is added. If the user backs out, _editingMedia is
                // cleared when the cancelled result comes back.
                Action replaceMedia = async () => {
                    _editingMedia = media;
                    if (media.Type == MediaTypes.Photo)
                    {
                        await TriggerImageCrop(media, ViewModel.AspectRatio);
                    }
                    else
                    {
                        TriggerVideoTrimming(media);
                    }
                };
                Action removeMedia = () => {
                    UnselectMedia(media, position);
                    _grdView.InvalidateViews();
                    UIAdjustment();
                };

                DialogHelper.ShowSelectedImageDialog(Activity, viewMedia, replaceMedia, removeMedia);
            }
        }

        /// <summary>
        /// Validates media in a fixed order: item limit, a minimum width of 480, photo aspect ratio
        /// and video duration. Only media passing every check is added to SelectedMediaItems and
        /// passed to ViewModel.MediaItemSelected. A failed check shows an alert, and the aspect and
        /// duration alerts can start a crop or trim instead.
        /// </summary>
        public async Task SelectMedia(Media media, int position)
        {
            // Check if it's multiple mode and the amount of selected items is bigger than the limit
            if (ViewModel.MaxPhotos > 0 && ViewModel.SelectedMediaItems.Count - (_editingMedia != null && ViewModel.SelectedMediaItems.Contains(_editingMedia) ? 1 : 0) >= ViewModel.MaxPhotos)
            {
                Toast.MakeText(Context, $"You can select only {ViewModel.MaxPhotos} item{(ViewModel.MaxPhotos > 1 ? "s" : "")}", ToastLength.Short).Show();
            }
            else if (media.Size.Width < 480)
            {
                var message = media.Type == MediaTypes.Photo ? string.Format(Core.Resources.Strings.ThisImageIsTooSmallPleaseSelectABetterOneAtLeastXPixelsWide, 480) : string.Format(Core.Resources.Strings.ThisVideoIsTooSmallPleaseSelectABetterOneAtLeastXPixelsWide, 480);

                AlertSettings settings = new AlertSettings
                {
                    Message = message,
                    Mode = BootAlertMode.Warning
                };

                await Mvx.IoCProvider.Resolve<IUserInteraction>().ShowBootAsync(settings);
            }
            else
            {
                // Check if the image aspect ratio is within the limits
                if (media.Type == MediaTypes.Photo && media?.LocalImageItem is LocalMedia fAPhoto &&
                    fAPhoto.Size.AspectRatio is double aspectRatio &&
                    (aspectRatio < PORTRAIT_ASPECT_LIMIT || aspectRatio > LANDSCAPE_ASPECT_LIMIT))
                {
                    var stringSizeError = fAPhoto.Size.AspectRatio < PORTRAIT_ASPECT_LIMIT ? "tall" : "wide";
                    var settings = new AlertSettings
                    {
                        Message = string.Format(Core.Resources.Strings.Media_SelectedImageSizeWrong, stringSizeError),
                        ConfirmTitle = Core.Resources.Strings.Media_CropImage
                    };
                    if (await Mvx.IoCProvider.Resolve<IUserInteraction>().ShowBootAsync(settings))
                    {
                        var aspectRatioCrop = fAPhoto.Size.AspectRatio < PORTRAIT_ASPECT_LIMIT ? new AspectRatio { X = 1, Y = 2 } : new AspectRatio { X = 2, Y = 1 };
                        await TriggerImageCrop(media, aspectRatioCrop);
                    }

                    return;
                }

                // Check if it's a video too long
                if (media.Type == MediaTypes.Video)
                {
                    if (ViewModel.MaxVideoDurationInSecs != null)
                    {
                        // Whole seconds are compared. With a limit of 60, a 60.9-second video
                        // passes and a 61.2-second one is refused. An unknown duration counts as
                        // 0.
                        if (Math.Floor(media.Duration ?? 0) > ViewModel.MaxVideoDurationInSecs)
                        {
                            AlertSettings settings = new AlertSettings
                            {
                                Title = Core.Resources.Strings.OopsExclamationMark,
                                Message = string.Format(Core.Resources.Strings.TheSelectedVideoIsLongerThanXMinutes, (int)ViewModel.MaxVideoDurationInSecs / 60),
                                ConfirmTitle = Core.Resources.Strings.TrimVideo,
                                CancelTitle = Core.Resources.Strings.Cancel,
                                Mode = BootAlertMode.Error
                            };

                            if (await _userInteraction.Value.ShowBootAsync(settings))
                            {
                                TriggerVideoTrimming(media);
                            }

                            return;
                        }
                    }
                }

                // The replaced item is removed before the new one is added, so the replacement is
                // appended at the end rather than taking the old item's place.
                if (_editingMedia != null)
                {
                    ViewModel.SelectedMediaItems.Remove(_editingMedia);
                    _editingMedia = null;
                }

                // add the media to the viewmodel
                ViewModel.SelectedMediaItems.Add(media);
                await ViewModel.MediaItemSelected(media);

                SelectedMediaItemsIndexPath.Add(position);
            }
        }

        /// <summary>
        /// Opens VideoTrimmerView with the video's id or path, its duration (-1 when unknown) and
        /// the optional maximum duration. The result returns under request code 70.
        /// </summary>
        private void TriggerVideoTrimming(Media media)
        {
            Intent intent = new Intent(Activity, typeof(VideoTrimmerView));
            intent.PutExtra(EXTRA_VIDEO_PATH, media.LocalVideoItem.IdOrPath);
            intent.PutExtra("VIDEO_DURATION", media.Duration ?? -1);

            if (ViewModel.MaxVideoDurationInSecs != null)
            {
                intent.PutExtra("MaxVideoDurationInSecs", (int)ViewModel.MaxVideoDurationInSecs);
            }

            StartActivityForResult(intent, 70);
        }

        /// <summary>
        /// The media is removed by object. The position list loses the first entry equal to
        /// position.
        /// </summary>
        private void UnselectMedia(Media media, int position)
        {
            ViewModel.SelectedMediaItems.Remove(media);
            SelectedMediaItemsIndexPath.Remove(position);
        }

        #endregion Actions

        /// <summary>
        /// A grid tap toggles selection, finding a selected entry equal to the tapped item with ==.
        /// The method is async void, so exceptions are caught and logged here.
        /// </summary>
        public override async void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            try
            {
                var selectedItem = ViewModel.AvailableMediaItems[position];
                var isSelected = ViewModel.SelectedMediaItems.Where(media => media == selectedItem).FirstOrDefault();

                if (isSelected == null)
                {
                    // With editing enabled, a gallery photo becomes the edited item, so the
                    // cropped copy replaces nothing in the list and is simply added.
                    if (ViewModel.EditPhotoAfterSelect && selectedItem.Type == MediaTypes.Photo)
                    {
                        _editingMedia = selectedItem;
                        await TriggerImageCrop(selectedItem, ViewModel.AspectRatio);
                    }
                    else
                    {
                        // The grid position is recorded here, while camera, crop and trim results
                        // record Count - 1.
                        await SelectMedia(selectedItem, position);
                    }
                }
                else
                {
                    UnselectMedia(isSelected, position);
                }

                // Screen adjustment
                UIAdjustment();
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Restores the capture Uri saved by OnSaveInstanceState, so a photo result arriving after
        /// recreation can still be read and, on cancel, removed.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var savedUri = savedInstanceState?.GetString(NEW_MEDIA_FILE_PATH);
            if (savedUri != null)
            {
                _newMediaFileContentUri = AndroidUri.Parse(savedUri);
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            if (_newMediaFileContentUri != null)
            {
                // The full Uri is saved and read back in OnCreate after recreation.
                outState.PutString(NEW_MEDIA_FILE_PATH, _newMediaFileContentUri.ToString());
            }

            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Starts video capture, passing the view model's maximum duration as the camera's duration
        /// limit when one is set. A failure shows a camera error alert and is logged.
        /// </summary>
        private async void OnCaptureVideoView_Click(object sender, EventArgs e)
        {
            //Open the video capture
            try
            {
                // Intent to video capture
                Intent intent = new Intent(MediaStore.ActionVideoCapture);

                if (ViewModel.MaxVideoDurationInSecs != null)
                {
                    intent.PutExtra(MediaStore.ExtraDurationLimit, (int)ViewModel.MaxVideoDurationInSecs);
                }

                await StartCaptureActivityForResult(intent, REQUEST_VIDEO_CAPTURE);
            }
            catch (Exception ex)
            {
                await Mvx.IoCProvider.Resolve<IUserInteraction>().ShowBootAsync(new AlertSettings { Mode = BootAlertMode.Warning, Message = RenvaRex.Core.Resources.Strings.MediaPicker_UnexpectedCameraErrorMessage, Title = RenvaRex.Core.Resources.Strings.MediaPicker_UnexpectedCameraErrorTitle });
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Checks the storage write permission and requests it when it is not granted. Only once it
        /// is granted does it create the media store row and start the camera; a denial ends the
        /// method without a message.
        /// </summary>
        private async void OnCapturePhotoView_Click(object sender, EventArgs e)
        {
            try
            {
                var intent = new Intent(MediaStore.ActionImageCapture);

                var devicePermissionsService = Mvx.IoCProvider.Resolve<IDevicePermissionsService>();

                var writePermissionStatus = await devicePermissionsService.CheckStatusAsync<Permissions.StorageWrite>();
                if (writePermissionStatus != PermissionStatus.Granted)
                {
                    writePermissionStatus = await devicePermissionsService.RequestAsync<Permissions.StorageWrite>();
                }

                if (writePermissionStatus == PermissionStatus.Granted)
                {
                    _newMediaFileContentUri = CreateMediaUri(MediaTypes.Photo);
                    await StartCaptureActivityForResult(intent, REQUEST_TAKE_PHOTO);
                }
            }
            catch (Exception ex)
            {
                await Mvx.IoCProvider.Resolve<IUserInteraction>().ShowBootAsync(new AlertSettings { Mode = BootAlertMode.Warning, Message = RenvaRex.Core.Resources.Strings.MediaPicker_UnexpectedCameraErrorMessage, Title = RenvaRex.Core.Resources.Strings.MediaPicker_UnexpectedCameraErrorTitle });
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// ViewModel.CanUseCamera gates every capture. For photos, the pre-created row is passed as
        /// ExtraOutput so the camera writes the full image there.
        /// </summary>
        private async Task StartCaptureActivityForResult(Intent intent, int requestCode)
        {
            bool canUseCameraTask = await ViewModel.CanUseCamera();
            if (!canUseCameraTask)
            {
                // dont need to show an error this will already be handled by the permission system
                return;
            }

            // resolve Intent to corresponding Activity
            if (requestCode == REQUEST_TAKE_PHOTO && (_newMediaFileContentUri != null))
            {
                intent.PutExtra(MediaStore.ExtraOutput, _newMediaFileContentUri);
            }

            StartActivityForResult(intent, requestCode);
        }

        /// <summary>
        /// Inserts an empty row into the external images or video collection and returns the Uri
        /// the content resolver gives back for it.
        /// </summary>
        private AndroidUri CreateMediaUri(MediaTypes type)
        {
            ContentResolver resolver = Activity.ContentResolver;
            ContentValues values = new ContentValues();
            AndroidUri content = type == MediaTypes.Photo
                    ? MediaStore.Images.Media.ExternalContentUri
                    : MediaStore.Video.Media.ExternalContentUri;

            // This inserts an empty row into the media store and returns its Uri. If the capture
            // is cancelled, OnActivityResult removes the row.
            return resolver.Insert(content, values);
        }

        #endregion Methods
    }
}

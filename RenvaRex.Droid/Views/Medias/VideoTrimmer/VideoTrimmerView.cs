/*
 * Lets the user cut part of a video. OnCreate reads the video path, the duration limit and the
 * duration from the intent, puts the end thumb of the range bar at the longest allowed range, and
 * listens to the bar. The bar's thumb values are percentages; StartInSecs and EndInSecs turn them
 * into seconds of _durationInSecs, and OnSeek keeps the range within MaxRange and shows it as
 * m:ss. Done trims with VideoEncoder over the range in microseconds and returns the new cache
 * file's path with Result.Ok. Cancel returns Result.Canceled, and destroying the activity cancels
 * a trim in progress.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Com.Solrolin.Android.Litr.IO;
using RenvaRex.Core;
using RenvaRex.Droid.Services.MediaUploader.Helpers;
using AndroidUri = Android.Net.Uri;

namespace RenvaRex.Droid.Views.Medias.VideoTrimmer
{
    /// <summary>
    /// Cuts a part out of a video: the range bar picks the start and end, never longer than the
    /// allowed duration, and Done writes that part to a new file in the cache, whose path goes back
    /// to the caller as VIDEO_TRIMMED_URI.
    /// </summary>
    [Activity(Label = "VideoTrimmerView", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VideoTrimmerView : AppCompatActivity, IOnRangeSeekBarListener
    {
        public const string EXTRA_VIDEO_TRIMMED_URI = "VIDEO_TRIMMED_URI";

        private RangeSeekBarView _rangeSeekBar;
        private TextView _rangeText;
        private View _doneButton;
        private string _videoPath;
        private double _durationInSecs;
        private int _maxDurationInSecs;
        private bool _adjustingRange;
        private CancellationTokenSource _trimCancellation;

        /// <summary>
        /// Example: for a 90 s video with the start thumb at 20, the start is 90 * 20 / 100 = 18 s.
        /// </summary>
        private double StartInSecs => _durationInSecs * _rangeSeekBar.GetThumbValue(RangeSeekBarView.ThumbStart) / 100;

        private double EndInSecs => _durationInSecs * _rangeSeekBar.GetThumbValue(RangeSeekBarView.ThumbEnd) / 100;

        /// <summary>
        /// The longest range allowed, in percent of the video; the whole video when there is no limit.
        /// </summary>
        private float MaxRange => _maxDurationInSecs > 0 && _durationInSecs > _maxDurationInSecs
            ? (float)(_maxDurationInSecs * 100 / _durationInSecs)
            : 100f;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_video_trimmer);

            _videoPath = Intent.GetStringExtra(MediaPickerView.EXTRA_VIDEO_PATH);
            _maxDurationInSecs = Intent.GetIntExtra("MaxVideoDurationInSecs", 0);
            // A video of unknown duration (-1) is taken to be as long as the limit.
            var duration = Intent.GetDoubleExtra("VIDEO_DURATION", -1);
            _durationInSecs = duration > 0 ? duration : _maxDurationInSecs;

            _rangeText = FindViewById<TextView>(Resource.Id.trimRangeText);
            _rangeSeekBar = FindViewById<RangeSeekBarView>(Resource.Id.rangeSeekBar);
            _rangeSeekBar.AddOnRangeSeekBarListener(this);
            // The listener is added first, so this call already runs OnSeek and fills the range
            // text. Example: a 120 s video with a 30 s limit gives a MaxRange of 25, so the end
            // thumb starts at 25 percent (0:30).
            _rangeSeekBar.SetThumbValue(RangeSeekBarView.ThumbEnd, MaxRange);

            FindViewById<View>(Resource.Id.trimCancel).Click += CancelButton_Click;
            _doneButton = FindViewById<View>(Resource.Id.trimDone);
            _doneButton.Click += DoneButton_Click;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            SetResult(Result.Canceled);
            Finish();
        }

        private async void DoneButton_Click(object sender, EventArgs e)
        {
            // Disabled so that a second tap cannot start another trim. It is re-enabled at the end
            // only when the trim fails or throws.
            _doneButton.Enabled = false;
            _trimCancellation = new CancellationTokenSource();

            try
            {
                // A path that contains a scheme separator is parsed as a URI; a plain file path is
                // wrapped as a file URI.
                var source = _videoPath.Contains("://") ? AndroidUri.Parse(_videoPath) : AndroidUri.FromFile(new Java.IO.File(_videoPath));
                // A new GUID name gives each trim its own file in the cache directory.
                var destinationPath = System.IO.Path.Combine(CacheDir.AbsolutePath, $"{Guid.NewGuid()}.mp4");
                // LiTr ranges are in microseconds.
                var range = new MediaRange((long)(StartInSecs * 1_000_000), (long)(EndInSecs * 1_000_000));

                // A false result falls through to re-enable the button, with nothing returned to
                // the caller.
                if (await VideoEncoder.TrimVideo(this, source, destinationPath, range, null, _trimCancellation.Token))
                {
                    var data = new Intent();
                    data.PutExtra(EXTRA_VIDEO_TRIMMED_URI, destinationPath);
                    SetResult(Result.Ok, data);
                    Finish();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the activity stays open with the button enabled
                // again.
                RenvaRexLogger.Instance.Exception(ex);
            }

            _doneButton.Enabled = true;
        }

        protected override void OnDestroy()
        {
            // _trimCancellation is null if Done was never tapped, hence the null check.
            _trimCancellation?.Cancel();
            base.OnDestroy();
        }

        #region IOnRangeSeekBarListener

        /// <summary>
        /// Left empty because only OnSeek acts on the bar's events.
        /// </summary>
        public void OnCreate(RangeSeekBarView rangeSeekBarView, int index, float value)
        {
        }

        /// <summary>
        /// A range longer than allowed drags the other thumb along.
        /// </summary>
        public void OnSeek(RangeSeekBarView rangeSeekBarView, int index, float value)
        {
            // The SetThumbValue calls below raise OnSeek again; the flag stops that nested call
            // from adjusting the range a second time.
            if (!_adjustingRange)
            {
                var start = rangeSeekBarView.GetThumbValue(RangeSeekBarView.ThumbStart);
                var end = rangeSeekBarView.GetThumbValue(RangeSeekBarView.ThumbEnd);
                // Example: with a MaxRange of 25, a start of 10 and the end dragged to 40, the
                // range is 30, so the start thumb is moved to 15.
                if (end - start > MaxRange)
                {
                    _adjustingRange = true;
                    if (index == RangeSeekBarView.ThumbStart)
                    {
                        rangeSeekBarView.SetThumbValue(RangeSeekBarView.ThumbEnd, start + MaxRange);
                    }
                    else
                    {
                        rangeSeekBarView.SetThumbValue(RangeSeekBarView.ThumbStart, end - MaxRange);
                    }
                    _adjustingRange = false;
                }
            }

            // The colon is escaped because custom TimeSpan formats need it escaped, so 75 s shows
            // as 1:15.
            _rangeText.Text = $"{TimeSpan.FromSeconds(StartInSecs):m\\:ss} - {TimeSpan.FromSeconds(EndInSecs):m\\:ss}";
        }

        public void OnSeekStart(RangeSeekBarView rangeSeekBarView, int index, float value)
        {
        }

        public void OnSeekStop(RangeSeekBarView rangeSeekBarView, int index, float value)
        {
        }

        #endregion
    }
}

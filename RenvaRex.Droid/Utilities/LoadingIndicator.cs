using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Resources;

namespace RenvaRex.Droid.Utilities
{
    /// <summary>
    /// A busy overlay over an activity's whole window: a spinner with the message under it, and a
    /// Cancel button when the work can be cancelled (it cancels the work and takes the overlay
    /// away). The overlay takes the touches, so the screen under it cannot be used meanwhile. One
    /// overlay per activity; showing again replaces the message.
    /// </summary>
    public class LoadingIndicator
    {
        public static LoadingIndicator Instance { get; } = new LoadingIndicator();

        private readonly Dictionary<Activity, ViewGroup> _overlays = new Dictionary<Activity, ViewGroup>();

        private LoadingIndicator()
        {
        }

        public void Show(Activity activity, string message, CancellationTokenSource cancellationTokenSource)
        {
            if (activity == null)
            {
                return;
            }

            Hide(activity);

            var overlay = new LinearLayout(activity)
            {
                Orientation = Orientation.Vertical,
                Clickable = true,
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            };
            overlay.SetGravity(GravityFlags.Center);
            overlay.AddView(new ProgressBar(activity));

            if (!string.IsNullOrEmpty(message))
            {
                overlay.AddView(new TextView(activity) { Text = message });
            }

            if (cancellationTokenSource != null)
            {
                var cancel = new Button(activity) { Text = Strings.Cancel };
                cancel.Click += (sender, args) =>
                {
                    cancellationTokenSource.Cancel();
                    Hide(activity);
                };
                overlay.AddView(cancel);
            }

            ((ViewGroup)activity.Window.DecorView).AddView(overlay);
            _overlays[activity] = overlay;
        }

        public void Hide(Activity activity)
        {
            if (activity != null && _overlays.Remove(activity, out var overlay))
            {
                ((ViewGroup)activity.Window.DecorView).RemoveView(overlay);
            }
        }
    }
}

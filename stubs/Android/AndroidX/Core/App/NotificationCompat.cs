// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.App.NotificationCompat, whose Builder makes a Notification holding what was set on it.
using Android.App;
using Android.Content;
using Android.Graphics;

namespace AndroidX.Core.App;

public class NotificationCompat : Java.Lang.Object
{
    public class Builder : Java.Lang.Object
    {
        readonly Notification _notification;

        public Builder(Context context, string channelId)
        {
            _notification = new Notification { ChannelId = channelId };
        }

        /// <summary>
        /// The icon is ignored here, unlike AndroidX, which stores it.
        /// </summary>
        public Builder SetSmallIcon(int icon) => this;

        public Builder SetContentTitle(string title)
        {
            _notification.Title = title;
            return this;
        }

        public Builder SetContentText(string text)
        {
            _notification.Text = text;
            return this;
        }

        public Builder SetLargeIcon(Bitmap icon)
        {
            _notification.LargeIcon = icon;
            return this;
        }

        public Builder SetStyle(Style style)
        {
            if (style is BigPictureStyle bigPicture)
                _notification.Picture = bigPicture.Picture;
            return this;
        }

        public Builder SetAutoCancel(bool autoCancel)
        {
            _notification.AutoCancel = autoCancel;
            return this;
        }

        public Builder SetContentIntent(PendingIntent intent)
        {
            _notification.ContentIntent = intent;
            return this;
        }

        /// <summary>
        /// Gives back the same Notification each call, so later setters still change it; AndroidX
        /// builds a fresh one.
        /// </summary>
        public Notification Build() => _notification;
    }

    public abstract class Style : Java.Lang.Object
    {
    }

    public class BigPictureStyle : Style
    {
        internal Bitmap Picture { get; private set; }

        public BigPictureStyle BigPicture(Bitmap picture)
        {
            Picture = picture;
            return this;
        }
    }
}

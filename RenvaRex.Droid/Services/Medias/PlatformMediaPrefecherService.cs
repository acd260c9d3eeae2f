/*
 * Starts a Glide download of the image into Glide's cache without displaying it. The int.MinValue
 * sizes request the original size, and the returned future is not awaited.
 */
using System;
using Bumptech.Glide;
using RenvaRex.Core.Services.Imaging;
using ImageView = Android.Widget.ImageView;

namespace RenvaRex.Droid.Services.Medias
{
    public class PlatformMediaPrefecherService : IPlatformMediaPrefecherService
    {
        public void PrefechImage(string uri, Action<long> callback)
        {
            Glide
                .With(Application.AppContext)
                .DownloadOnly()
                .Load(uri)
                .Submit(int.MinValue, int.MinValue);
        }
    }
}

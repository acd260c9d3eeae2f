/*
 * Stores progress, photo and keep-screen-on values but does nothing on Show or Hide. The upload
 * indicator uses it when no real view is alive.
 */
using System;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.MediaUploader;

namespace RenvaRex.Droid.Services.MediaUploader
{
    public class UploadProgressIndicatorDummyView : IUploadProgressIndicatorView
    {
        public float? Progress { get; set; }

        public Media Photo { get; set; }

        public bool KeepScreenOn { get; set; }

        public void Show()
        {
        }

        public void Hide()
        {
        }
    }
}

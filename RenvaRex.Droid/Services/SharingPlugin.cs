/*
 * Builds Android intents for sharing text, opening URLs, sending e-mail and sharing text written
 * to a cache file, and starts them from the current top activity. Files are exposed to other apps
 * as content URIs through a FileProvider named after the package. Private helpers also download an
 * image into the cache and complete a task with its content URI, and check or request storage
 * write permission, showing a rationale alert first when Android asks for one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.Content;
using RenvaRex.Core;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using MvvmCross;
using MvvmCross.Platforms.Android;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Java.IO;
using Java.Net;

namespace RenvaRex.Droid.Services
{
    public class SharingPlugin : Core.Services.ISharingPlugin, IMvxAndroidCurrentTopActivity
    {
        private readonly ILoadingService _loadingService;
        private readonly ILog _log;
        private readonly IDevicePermissionsService _devicePermissionsService;
        private readonly IUserInteraction _userInteraction;

        public SharingPlugin (ILoadingService loadingService, ILog log, IDevicePermissionsService devicePermissionsService, IUserInteraction userInteraction)
        {
            _loadingService= loadingService;
            _log = log;
            _devicePermissionsService = devicePermissionsService;
            _userInteraction = userInteraction;
        }

        /// <summary>
        /// Looked up in the container on every read, so intents always start from whichever
        /// activity is on top at that moment.
        /// </summary>
        public Android.App.Activity Activity { get => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity; }

       

        public void InviteFriendsShare(string title, string messages, bool forceShowAllOptions = false)
        {
            Intent sendIntent = new Intent();
            sendIntent.SetAction(Intent.ActionSend);
            sendIntent.PutExtra(Intent.ExtraSubject, title);
            sendIntent.PutExtra(Intent.ExtraText, messages);
            sendIntent.SetType("text/plain");
            // With the flag set, the intent is wrapped in a chooser titled with the subject, so
            // the user always picks a target app; otherwise Android may use a default handler
            // directly.
            if (forceShowAllOptions)
            {
                Activity.StartActivity(Intent.CreateChooser(sendIntent, title));
            }
            else
                Activity.StartActivity(sendIntent);
        }

        

        public void OpenUrlAction(string url)
        {
            // Null or empty URLs are ignored and nothing is started.
            if (!string.IsNullOrEmpty(url))
            {
                // Only URLs ending in .pdf, in any case, get an explicit MIME type, e.g.
                // report.PDF gives application/pdf; other URLs give null and Android infers the
                // type from the URI.
                var type = GetUrlType(url);
                var uri = Android.Net.Uri.Parse(url);

                Intent intent;

                if (string.IsNullOrEmpty(type)) {
                    intent = new Intent(Intent.ActionView, uri);
                }
                else {
                    intent = new Intent(Intent.ActionView);
                    // SetDataAndType is used because setting data and type separately on an intent
                    // clears the one set first.
                    intent.SetDataAndType(Android.Net.Uri.Parse(url), type);
                }

                Activity.StartActivity(intent);
            }
        }

        private string GetUrlType(string url)
        {
            if (url.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase)) {
                return "application/pdf";
            }

            return null;
        }

        /// <summary>
        /// Unlike the one-argument overload, no empty check or type inference happens here; the
        /// caller's URL and MIME type are used as given.
        /// </summary>
        public void OpenUrlAction(string url, string type)
        {
            var path = Android.Net.Uri.Parse(url);

            var intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(path, type);

            Activity.StartActivity(intent);
        }
        public void SendAnEmail(string to, string subject = "", string body = "")
        {
            Intent intent = new Intent(Intent.ActionSend);
            // The recipient extra must be a string array, so the single address is wrapped in one.
            intent.PutExtra(Intent.ExtraEmail, new[] { to });
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, body);

            Activity.StartActivity(Intent.CreateChooser(intent, "Send e-mail"));
        }

        /// <summary>
        /// Returns a task completed through a TaskCompletionSource: the content URI of the cached
        /// file after a successful download, or null after a download error or a Java IOException.
        /// </summary>
        private Task<global::Android.Net.Uri> DownloadBitmap(string imageUri)
        {
            var tcs = new TaskCompletionSource<global::Android.Net.Uri>();

            Task.Run(async () => {
                try
                {
                    URL url = new URL(imageUri);
                    Android.Graphics.Bitmap bmp = null;
                    await Task.Run(async () => {
                        bmp = await global::Android.Graphics.BitmapFactory.DecodeStreamAsync(url.OpenConnection().InputStream);
                    });

                    //Create new file path.
                    Java.IO.File cachePath = Application.Context.CacheDir;
                    // Only the millisecond part of the current time (0 to 999) goes into the name,
                    // e.g. a time ending in .042 gives share_image_42.jpg.
                    string filePath = Path.Combine(cachePath.Path, $"share_image_{DateTime.Now.Millisecond}.jpg");

                    //Download Image
                    var webClient = new WebClient();
                    // The handler is attached before the download starts so completion cannot be
                    // missed; TrySetResult ignores any second attempt to complete the task.
                    webClient.DownloadFileCompleted += (sndr, args) =>
                    {
                        if (args.Error != null)
                        {
                            _log.Error(args.Error.Message, null);
                            tcs.TrySetResult(null);
                        }
                        else
                        {
                            var packageName = Application.AppContext.PackageName;

                            using (Java.IO.File newFile = new Java.IO.File(filePath))
                            {

                                // GetUriForFile needs the authority of a FileProvider whose
                                // configured paths include the cache directory.
                                var contentUri = FileProvider.GetUriForFile(Application.AppContext, packageName + ".fileprovider", newFile);

                                tcs.TrySetResult(contentUri);
                            }
                        }

                    };

                    webClient.DownloadFileAsync(new System.Uri(imageUri), filePath);
                }
                catch (Java.IO.IOException e)
                {
                    e.PrintStackTrace();
                    tcs.TrySetResult(null);
                }
            });

           

            // Returned at once, before the background work finishes; callers must await it for the
            // URI.
            return tcs.Task;
        }

        /// <summary>
        /// Writes the text into the cache directory under a millisecond prefix, e.g. 42_notes.csv,
        /// overwriting any file with the same name, and returns its content URI.
        /// </summary>
        private global::Android.Net.Uri SaveText(string text, string fileName)
        {
            Java.IO.File cachePath = Application.Context.CacheDir;
            string filePath = Path.Combine(cachePath.Path, $"{DateTime.Now.Millisecond}_{fileName}");
            System.IO.File.WriteAllText(filePath, text);

            var packageName = Application.AppContext.PackageName;

            using (Java.IO.File newFile = new Java.IO.File(filePath))
            {

                return FileProvider.GetUriForFile(Application.AppContext, packageName + ".fileprovider", newFile);
            }
        }

        /// <summary>
        /// Always shows a chooser titled "Share with", with no subject extra.
        /// </summary>
        public void ShareText(string text)
        {
            Intent sendIntent = new Intent();
            sendIntent.SetAction(Intent.ActionSend);
            sendIntent.PutExtra(Intent.ExtraText, text);
            sendIntent.SetType("text/plain");
            Activity.StartActivity(Intent.CreateChooser(sendIntent, "Share with"));
        }

        /// <summary>
        /// Returns true only if write storage permission ends up granted; a cancelled request keeps
        /// the earlier status and so returns false unless it was already granted.
        /// </summary>
        private async Task<bool> AskForStoragePermission()
        {
            var statusStorage = await _devicePermissionsService.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageWrite>();

            try
            {
                if (statusStorage != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
                {
                    // The rationale alert appears only when Android reports that one should be
                    // shown, and is awaited before the system request.
                    if (await _devicePermissionsService.ShouldShowRequestPermissionRationaleAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageWrite>())
                    {
                        await _userInteraction.ShowAlertSingleOptionAsync(Strings.ShareContent_StorageAccessRequestTitle, Strings.ShareContent_StorageAccessRequestText, "OK");
                    }

                    statusStorage = await _devicePermissionsService.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageWrite>();

                }
            }
            catch (TaskCanceledException)
            {
                // Task was cancelled (e.g., permission request was dismissed)
            }
      
            return statusStorage == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted;
        }


        /// <summary>
        /// The text is saved to the cache first so the chooser receives a content URI as the stream
        /// extra, with the caller's MIME type.
        /// </summary>
        public void ShareTextAsFile(string fileName, string text, string mimetype)
        {     
            var uri = SaveText(text, fileName);
        
            Intent sendIntent = new Intent();
            sendIntent.SetAction(Intent.ActionSend);
            sendIntent.PutExtra(Intent.ExtraStream, uri);
            sendIntent.SetType(mimetype);
            Activity.StartActivity(Intent.CreateChooser(sendIntent, "Share with"));
        }
    }
}

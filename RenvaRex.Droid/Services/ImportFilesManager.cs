/*
 * Loads the text of files that Android share or view intents hand to the app, on one named
 * background thread, and delivers each batch once. ImportFiles starts one load task per URI and
 * stores the tasks in a shared static list, replacing any pending batch. ConsumeWaypoints later
 * takes that list, resets it, waits for every task and then lets the named thread go if idle.
 * ImportFiles must therefore run before ConsumeWaypoints for anything to come back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using RenvaRex.Core;
using RenvaRex.Core.Utilities.Threading;
using RenvaRex.Droid.Services.MediaUploader.Helpers;
using Uri = Android.Net.Uri;

namespace RenvaRex.Droid.Services
{
    public static class ImportFilesManager
    {
        /// <summary>
        /// Filled by ImportFiles and drained by ConsumeWaypoints; each handled intent overwrites it
        /// rather than appending.
        /// </summary>
        private static List<Task<string>> _filesTasks = new List<Task<string>>();
        
        private const string THREAD_NAME = "Import Loader Thread";

        public static Task<List<string>> ConsumeWaypoints(CancellationToken cancellationToken)
        {
            return Task.Run<List<string>>(async () =>
            {
                // if no files to parse
                if (!(_filesTasks?.Count > 0))
                    return [];

                // Copying and then resetting means a second consume call returns an empty list, so
                // each batch is delivered only once.
                var tmp = _filesTasks.ToList();
                _filesTasks = [];

                // Results keep the task order, which is the URI order in the intent; files that
                // failed to load appear as null entries.
                var result = await Task.WhenAll(tmp);
    
                NamedThreadPool.DisposeThreadIfIdle(THREAD_NAME);
                return [..result];
            });
        }

        public static void ImportFiles(Intent intent)
        {
            var type = intent?.Type;
            // Any other action, or a null intent, leaves the pending tasks as they were.
            switch (intent?.Action)
            {
                case Intent.ActionSend:
                {
                    _filesTasks = [NamedThreadPool.Run(THREAD_NAME, () =>
                    {
                        var uri = GetUri(intent);
                        return LoadFrom(uri);
                    })];
                    break;
                }
                case Intent.ActionView:
                    _filesTasks = [NamedThreadPool.Run(THREAD_NAME, () =>
                    {
                        var uri = GetUri(intent);
                        return LoadFrom(uri);
                    })];
                    break;
                case Intent.ActionSendMultiple:
                {
                    var uris = intent.GetParcelableArrayListExtra(Intent.ExtraStream);
                    // Entries that are not Uri are skipped, and a missing extra gives an empty
                    // batch.
                    _filesTasks = uris?.OfType<Uri>().Select(uri => NamedThreadPool.Run(THREAD_NAME, () => LoadFrom(uri)))
                        .ToList() ?? [];
                    break;
                }
            }
        }

        private static Uri? GetUri(Intent intent)
        {
            // The URI can be in the intent's Data or as an extra
            return intent.Data ?? intent.GetParcelableExtra(Intent.ExtraStream) as Uri;
        }
        
        /// <summary>
        /// Any open or read failure is logged and turned into null, so one bad file does not make
        /// the whole WhenAll throw.
        /// </summary>
        private static async Task<string?> LoadFrom(Uri? uri)
        {
            try
            {
                using Stream? inputStream = LocalMediaResolver.OpenStream(uri);
                using var readStream = new StreamReader(inputStream, Encoding.UTF8);
                        
                string result = await readStream.ReadToEndAsync();
                return result;
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
                return null;
            }
        }

        private static string GetRootFolder(string folder)
        {
            var path = System.IO.Path.Combine(Application.Context.CacheDir?.AbsolutePath, folder);
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            return path;
        }
    }
}

/*
 * Lets the user pick one or more documents in the Android system picker and returns their text
 * contents. LoadFilesAsync builds an open-document intent filtered by the extension's MIME type
 * and awaits the activity result. It then collects the chosen URIs with GetSelectedFileUris and
 * reads them all concurrently with ReadFileContentAsync. Cancellation and other errors end in an
 * empty list rather than an exception.
 */
using Android.App;
using Android.Content;
using Android.Webkit;
using RenvaRex.Core.Services.Files;
using RenvaRex.Droid.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Droid.Services.Files;

public class PlatformFilePickerService : IPlatformFilePickerService
{
    public async Task<IReadOnlyList<string?>> LoadFilesAsync(string extension, CancellationToken token)
    {
        var intent = new Intent(Intent.ActionOpenDocument);
        intent.AddCategory(Intent.CategoryOpenable);

        var mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension.ToLower()) ?? "*/*";

        intent.SetType(mimeType);
        intent.PutExtra(Intent.ExtraAllowMultiple, true);

        try
        {
            var (resultCode, resultIntent) = await PlatformActivtyLauncher.StartActivityForResult(intent);

            // A non-OK result, such as the user backing out of the picker, or a missing result
            // intent yields an empty list.
            if (resultCode != Result.Ok || resultIntent == null)
            {
                return new List<string>();
            }

            var selectedUris = GetSelectedFileUris(resultIntent);

            if (!selectedUris.Any())
            {
                return new List<string>();
            }

            var fileContents = await Task.WhenAll(
                selectedUris.Select(uri => ReadFileContentAsync(uri, token))
            );

            // Files that could not be opened or read come back as null and are dropped, as are
            // empty files, so the list can be shorter than the selection.
            return fileContents.Where(content => !string.IsNullOrEmpty(content)).ToList();
        }
        catch (OperationCanceledException)
        {
            return new List<string>();
        }
        catch (Exception ex)
        {
            RenvaRex.Core.RenvaRexLogger.Instance.Exception(ex);
            return new List<string>();
        }
    }

    /// <summary>
    /// A single pick may arrive in Data and a multiple pick in ClipData, so both are read.
    /// </summary>
    private static IEnumerable<Android.Net.Uri> GetSelectedFileUris(Intent resultIntent)
    {
        var uris = new List<Android.Net.Uri>();

        if (resultIntent.Data != null)
            uris.Add(resultIntent.Data);

        if (resultIntent.ClipData != null)
        {
            for (int i = 0; i < resultIntent.ClipData.ItemCount; i++)
            {
                var uri = resultIntent.ClipData.GetItemAt(i)?.Uri;
                if (uri != null)
                    uris.Add(uri);
            }
        }

        return uris;
    }

    /// <summary>
    /// Decodes the whole stream as text with StreamReader's default UTF-8 handling; any failure
    /// returns null for that one file instead of failing the batch.
    /// </summary>
    private static async Task<string?> ReadFileContentAsync(Android.Net.Uri uri, CancellationToken token)
    {
        try
        {
            var contentResolver = Android.App.Application.Context.ContentResolver;
            using var inputStream = contentResolver.OpenInputStream(uri);

            if (inputStream == null)
            {
                return null;
            }

            using var reader = new StreamReader(inputStream);
            return await reader.ReadToEndAsync();
        }
        catch
        {
            return null;
        }
    }
}

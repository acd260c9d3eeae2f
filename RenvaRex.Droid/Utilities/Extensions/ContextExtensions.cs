/*
 * Context helpers for media, colours, text styles and styled attributes. GetImageContentUri finds
 * an image file in the MediaStore by its path and inserts a new row when none matches. The colour
 * methods resolve a resource colour and rebuild it with or without its alpha channel.
 * SetTextAppearance picks the overload suited to the API level, and
 * ObtainDisposableStyledAttributes wraps each ObtainStyledAttributes variant.
 */
using System;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Util;
using Android.Widget;
using AndroidX.Core.Content;
using RenvaRex.Droid.Views.CustomMvx;
using Java.IO;
using Button = Android.Widget.Button;
using Environment = Android.OS.Environment;
using File = Java.IO.File;
using Uri = Android.Net.Uri;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class ContextExtensions
    {
        #region Public Static Methods

        /// <summary>
        /// Returns a content URI for the image: the ID of an existing MediaStore row appended to
        /// the external images URI, otherwise the URI from inserting a new row, or null when the
        /// file is not on disk.
        /// </summary>
        public static Uri GetImageContentUri(this Context context, File imageFile)
        {
            string filePath = imageFile.AbsolutePath;

            // Queries only the ID column, matching the data column against the absolute path,
            // which is passed as a bound argument.
            ICursor cursor = context.ContentResolver.Query(
                MediaStore.Images.Media.ExternalContentUri,
                new[] { MediaStore.Images.Media.InterfaceConsts.Id },
                $"{MediaStore.Images.Media.InterfaceConsts.Data}=? ",
                new[] { filePath },
                null);

            int id;

            // A null cursor or an empty result falls through to the existence check and the
            // insert.
            if (cursor is { } && cursor.MoveToFirst())
            {
                id = cursor.GetInt(cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Id));
                cursor.Close();
                // Example: a row with ID 42 yields the external images URI with /42 appended.
                return Uri.WithAppendedPath(MediaStore.Images.Media.ExternalContentUri, id.ToString());
            }

            if (!imageFile.Exists())
            {
                return null;
            }

            // The new row carries only the file path, and the result of Insert is returned as it
            // is.
            ContentValues values = new ContentValues();
            values.Put(MediaStore.Images.Media.InterfaceConsts.Data, filePath);
            return context.ContentResolver.Insert(MediaStore.Images.Media.ExternalContentUri, values);

        }

        /// <summary>
        /// Both GetResourceColor overloads drop alpha: Color.Rgb rebuilds the colour from its red,
        /// green and blue parts, so a half-transparent resource colour comes back fully opaque.
        /// </summary>
        public static Color GetResourceColor(this Context context, int colorId)
        {
            int colorValue = ContextCompat.GetColor(context, colorId);
            return Color.Rgb(Color.GetRedComponent(colorValue), Color.GetGreenComponent(colorValue), Color.GetBlueComponent(colorValue));
        }

        /// <summary>
        /// Same conversion as the overload above, but the extension is on the colour ID instead of
        /// the context.
        /// </summary>
        public static Color GetResourceColor(this int colorId, Context context)
        {
            int colorValue = ContextCompat.GetColor(context, colorId);
            return Color.Rgb(Color.GetRedComponent(colorValue), Color.GetGreenComponent(colorValue), Color.GetBlueComponent(colorValue));
        }
        
        /// <summary>
        /// Unlike GetResourceColor, this keeps the alpha component of the resource colour.
        /// </summary>
        public static Color GetResourceColorWithAlpha(this Context context, int colorId)
        {
            int colorValue = ContextCompat.GetColor(context, colorId);
            return Color.Argb(Color.GetAlphaComponent(colorValue), Color.GetRedComponent(colorValue), Color.GetGreenComponent(colorValue), Color.GetBlueComponent(colorValue));
        }

        /// <summary>
        /// Below API 23 the overload that takes a context is called; from API 23 the overload that
        /// takes only the style is used.
        /// </summary>
        public static void SetTextAppearance(this Context context, Button button, int styleId)
        {
            if ((int) Build.VERSION.SdkInt < 23)
            {
                button.SetTextAppearance(context, styleId);
            }
            else
            {
                button.SetTextAppearance(styleId);
            }
        }

        /// <summary>
        /// TextView version of the same API-level switch.
        /// </summary>
        public static void SetTextAppearance(this Context context, TextView txtView, int styleId)
        {
            if ((int)Build.VERSION.SdkInt < 23)
            {
                txtView.SetTextAppearance(context, styleId);
            }
            else
            {
                txtView.SetTextAppearance(styleId);
            }
        }
        
        /// <summary>
        /// Each overload passes its arguments to the matching ObtainStyledAttributes call and wraps
        /// the returned TypedArray in a new DisposableTypedArray, which the caller owns.
        /// </summary>
        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(attrs));
        }

        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, IAttributeSet set, int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(set, attrs));
        }

        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, int resid, int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(resid, attrs));
        }
        
        public static DisposableTypedArray ObtainDisposableStyledAttributes(this Context ctx, IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes));
        }
        
        #endregion
    }
}

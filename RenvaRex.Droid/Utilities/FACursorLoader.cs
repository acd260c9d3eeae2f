/*
 * Extends CursorLoader so that an exception thrown while the cursor loads in the background is
 * logged instead of propagating off the worker thread. In that case the loader delivers null as
 * its result rather than a cursor, so consumers of the loader must accept a null cursor.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Runtime;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Droid.Utilities;

    public class FACursorLoader : CursorLoader
    {
        private readonly LazyResolve<ILog> _log = new LazyResolve<ILog>();

        public FACursorLoader(Context context) : base(context)
        {
           
        }

        public FACursorLoader(Context context, Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) : base(context, uri, projection, selection, selectionArgs, sortOrder)
        {
        }

        /// <summary>
        /// This constructor is the one the Android binding runtime uses to wrap a Java object that
        /// already exists.
        /// </summary>
        protected FACursorLoader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override Java.Lang.Object LoadInBackground()
        {
            try
            {
                return base.LoadInBackground();
            }
            catch (Exception e)
            {
                _log.Value.Exception(e);

                // Returning null hands the loader's consumers an empty result instead of crashing
                // the load.
                return null;
            }
        }
    }

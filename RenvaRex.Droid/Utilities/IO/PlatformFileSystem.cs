/*
 * Points the shared file-system base's cache path at the Android application's cache directory.
 */
using Android.App;

using RenvaRex.Core.Utilities.IO;

namespace RenvaRex.Droid.Utilities.IO
{
	public class PlatformFileSystem : FileSystem
	{
        public override string CachePath => Application.Context.CacheDir.AbsolutePath;

		public PlatformFileSystem()
		{
		}
	}
}

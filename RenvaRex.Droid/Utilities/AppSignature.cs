/*
 * Builds a short fingerprint of the installed app from its package name and its signing signature.
 * The text "packageName signature" is hashed with SHA-256, and the start of the digest is
 * Base64-encoded. A failure is logged and an empty string is returned, so callers get either a
 * fingerprint or "".
 */
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content.PM;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using Java.Security;

namespace RenvaRex.Droid.Utilities;

	public class AppSignature : IAppSignature
    {
        private ILog _log;

        public AppSignature(ILog log)
        {
            _log = log;
        }

        public string GetAppSignature()
        {
            var hash = "";

            try
            {
                var packageName = Application.Context.PackageName;
                // If the package reports no signatures, FirstOrDefault yields null and
                // ToCharsString throws. The catch below turns that into an empty result.
                var signature = Application.Context.PackageManager.GetPackageInfo(packageName, PackageInfoFlags.Signatures).Signatures.FirstOrDefault().ToCharsString();

                string appInfo = packageName + " " + signature;

                var md = MessageDigest.GetInstance("SHA-256");
                md.Update(Encoding.UTF8.GetBytes(appInfo));
                var hashSignature = md.Digest().Take(9).ToArray();
                // Nine bytes encode to exactly 12 Base64 characters with no padding, because 9 is
                // a multiple of 3. Substring keeps the first 11 of them.
                hash = Convert.ToBase64String(hashSignature).Substring(0, 11);
                return hash;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return hash;
            }
        }
    }

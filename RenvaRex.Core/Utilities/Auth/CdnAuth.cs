/*
 * Keeps the CDN token and its expiration in memory and writes each through to preferences.
 * UpdateFrom stores both values from an access response. The getters fall back to stored
 * preferences when the cached field is unset.
 */
using RenvaRex.Core.Models.Accounts;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using System;
using System.Text;

namespace RenvaRex.Core.Utilities.Auth
{
    public class CdnAuth : ICdnAuth
    {
        private readonly IPreferences _preferences;
        private long? _tokenExpiration;
        private long TokenExpiration
        {
            // A null field means this instance has not set a value yet. The preferences default of
            // 0 stands for "no expiration recorded".
            get =>
                _tokenExpiration ??
                _preferences.GetLong(CDN_TOKEN_EXPIRATION_KEY, 0);
            set
            {
                _tokenExpiration = value;
                _preferences.SetLong(CDN_TOKEN_EXPIRATION_KEY, value);
            }
        }

        private string _token;

        public string Token
        {
            // A null or empty cached token triggers a read from preferences, which returns null
            // when nothing is stored.
            get => string.IsNullOrEmpty(_token) ? _preferences.GetString(CDN_TOKEN_KEY, null) : _token;
            private set
            {
                _token = value;
                _preferences.SetString(CDN_TOKEN_KEY, value);
            }
        }

        private readonly string CDN_TOKEN_KEY = "CdnToken";
        private readonly string CDN_TOKEN_EXPIRATION_KEY = "CdnTokenExpiration";

        public CdnAuth(IPreferences preferences)
        {
            _preferences = preferences;
        }

        public void UpdateFrom(AccessResponse accessResponse)
        {
            Token = accessResponse.CdnProcessed;
            TokenExpiration = accessResponse.CdnExpiration;
        }

        public bool ShouldRefreshToken()
        {
            // Zero means no expiration is known, so no refresh is requested.
            if (TokenExpiration == 0) return false;
            var refreshTime = TokenExpiration.ToDateTime();
            // Gives false while the expiration minus one minute is still later than UTC now. For
            // example, with an expiration of 12:10 UTC, this returns false before 12:09 and true
            // from then on.
            return TokenExpiration != 0 && refreshTime.Value.AddMinutes(-1) > DateTime.UtcNow ? false : true;
        }
    }
}

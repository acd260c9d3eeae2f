namespace RenvaRex.Core.Models.Common
{
    using System;
    using RenvaRex.Core.Models.Accounts;

    /// <summary>
    /// Answer of the token endpoint: the tokens and their expiry, the signed-in user, or an error
    /// such as "invalid_grant".
    /// </summary>
    public class LoginResponse
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public DateTime? AccessTokenExpirationUtcDate { get; set; }

        public AccountProfile UserInfo { get; set; }

        public string Error { get; set; }

        public string ErrorDescription { get; set; }
    }
}

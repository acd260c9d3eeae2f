using System.Collections.Generic;

namespace RenvaRex.Core.Configurations
{
    /// <summary>
    /// Fixed app settings for third-party sign-in.
    /// </summary>
    public static class RenvaRexConfiguration
    {
        /// <summary>
        /// Permissions asked for when signing in with Facebook.
        /// </summary>
        public static IList<string> FacebookReadPermissions { get; } = new List<string> { "public_profile", "email", "user_friends" };

        /// <summary>
        /// Permissions needed to find the user's friends who use the app.
        /// </summary>
        public static IList<string> FacebookInviteFriendsPermissions { get; } = new List<string> { "user_friends" };
    }
}

namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Models.UserProfile;

    /// <summary>
    /// Object responsible for handling social networking related profile links.
    /// </summary>
    public interface ILinks
    {
        /// <summary>
        /// Link to some external website, maybe who owns this profile.
        /// </summary>
        string WebsiteUrl { get; set; }

        /// <summary>
        /// A reference to a valid user's Facebook page profile.
        /// </summary>
        SocialHandle FacebookHandle { get; set; }

        /// <summary>
        /// A reference to a valid user's SolroLin page profile.
        /// </summary>
        SocialHandle SolroLinHandle { get; set; }

        /// <summary>
        /// A reference to a valid user's Instagram profile.
        /// </summary>
        SocialHandle InstagramHandle { get; set; }

        /// <summary>
        /// A reference to a valid user's YouTube channel.
        /// </summary>
        SocialHandle YouTubeHandle { get; set; }

        /// <summary>
        /// A reference to a valid user's Twitter profile.
        /// </summary>
        SocialHandle TwitterHandle { get; set; }

        /// <summary>
        /// A reference to a valid user's TikTok profile.
        /// </summary>
        SocialHandle TikTokHandle { get; set; }
    }
}

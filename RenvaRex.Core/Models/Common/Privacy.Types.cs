namespace RenvaRex.Core.Models.Common
{
    /// <summary>
    /// The privacy enums live inside Privacy, so callers write Privacy.PrivacyType.Public.
    /// </summary>
    public partial class Privacy
    {
        /// <summary>
        /// Who can see a post or a feed. Custom limits it to one community.
        /// </summary>
        public enum PrivacyType
        {
            Public = 1,
            Private = 2,
            Custom = 3,
        }

        /// <summary>
        /// Who can see a group.
        /// </summary>
        public enum GroupPrivacy
        {
            Public = 1,
            Private = 2,
        }
    }
}

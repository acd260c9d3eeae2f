namespace RenvaRex.Core.Models.Common
{
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// Who can see a post. With Type Custom the post is shown in one community, named by the
    /// Community fields.
    /// </summary>
    public partial class Privacy
    {
        public PrivacyType Type { get; set; }

        public string CommunityId { get; set; }

        public string CommunityName { get; set; }

        public Media CommunityPhoto { get; set; }
    }
}

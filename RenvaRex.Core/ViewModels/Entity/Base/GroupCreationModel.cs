using System.Collections.Generic;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using static RenvaRex.Core.Models.Common.Privacy;

namespace RenvaRex.Core.ViewModels.Entity.Base
{
    /// <summary>
    /// The group data sent when a group is created or updated; the page is sent by id only.
    /// </summary>
    public class GroupCreationModel
    {
        public string Id { get; set; }
        public string PageId { get; set; }
        public string Name { get; set; }
        public RichText RichDescription { get; set; }
        public List<string> Tags { get; set; }
        public Media Photo { get; set; }
        public GroupPrivacy Visibility { get; set; }
        public PrivacyType FeedPrivacy { get; set; }
        public JoinPolicy JoinPolicy { get; set; }
        public AllowedPostTypes AllowedPostTypes { get; set; }
        public EntityRegion Region { get; set; }
        public string Rules { get; set; }
        public int Version { get; set; }
    }
}

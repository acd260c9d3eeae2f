using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.ViewModels.Home.Common;
using RenvaRex.Core.ViewModels.MyProfile.Data;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    /// <summary>
    /// The feed card shown after VIP was unlocked, listing some of the unlocked features.
    /// </summary>
    public class MembershipUnlockedListItem : IFeedItem
    {
        public string Id { get; set; }

        public FAObservableCollection<MyMembershipItemViewModel> Items { get; set; }
    }
}

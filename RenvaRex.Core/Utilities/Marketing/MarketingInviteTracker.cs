using System.Collections.Generic;
using RenvaRex.Core.Utilities.Sharing;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Tracks one invite flow: where it was opened (the initiator), the view the user invites
    /// from, and each channel an invite is sent through.
    /// </summary>
    public class MarketingInviteTracker : IMarketingInviteTracker
    {
        public const string InviteSentEvent = "invite_sent";

        private readonly IMarketingTracker _marketingTracker;

        public MarketingInviteTracker(IMarketingTracker marketingTracker, string initiator)
        {
            _marketingTracker = marketingTracker;
            Initiator = initiator;
        }

        public string Initiator { get; }

        public string View { get; private set; }

        public IMarketingInviteTracker SetView(string view)
        {
            View = view;
            return this;
        }

        public void TrackInviteUse(string view, InvitationChannel channel)
        {
            _marketingTracker.TrackEvent(InviteSentEvent, new Dictionary<string, object>
            {
                { "initiator", Initiator },
                { "view", view },
                { "channel", channel.ToString() }
            });
        }

        public void TrackInviteUse(InvitationChannel channel) => TrackInviteUse(View, channel);
    }
}

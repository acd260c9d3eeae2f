/*
 * Exposes Initiator and View strings, a SetView returning an IMarketingInviteTracker so calls can
 * chain, and two TrackInviteUse overloads that differ only by an explicit view.
 */
using RenvaRex.Core.Utilities.Sharing;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IMarketingInviteTracker
    {
        string Initiator { get; }
        string View { get; }

        IMarketingInviteTracker SetView(string view);
        void TrackInviteUse(string view, InvitationChannel channel);
        void TrackInviteUse(InvitationChannel channel);
    }
}

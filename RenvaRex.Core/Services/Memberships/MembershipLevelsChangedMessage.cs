using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Services.Memberships;

/// <summary>
/// Published when the user's membership levels change.
/// </summary>
public class MembershipLevelsChangedMessage : MvxMessage
{
    public MembershipLevelsChangedMessage(object sender) : base(sender)
    {
    }
}

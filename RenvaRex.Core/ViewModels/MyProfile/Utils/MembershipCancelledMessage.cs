/*
 * A messenger message sent when a membership is cancelled. It carries the chosen reason text and
 * an optional free-text reason that defaults to null.
 */
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

public class MembershipCancelledMessage : MvxMessage
{
    public string ReasonText { get; }
    public string ReasonOtherText { get; }
    public MembershipCancelledMessage(object sender, string reasonText, string reasonOtherText = null) : base(sender)
    {
        ReasonText = reasonText;
        ReasonOtherText = reasonOtherText;
    }
}

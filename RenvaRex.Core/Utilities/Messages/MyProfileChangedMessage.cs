/*
 * Delivers the changed profile through the MvvmCross messenger as a read-only model, so
 * subscribers get the new state with the message itself.
 */
using RenvaRex.Core.Models.Angler;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages
{
    /// <summary>
    /// Sent after the signed-in user's profile changed.
    /// </summary>
    public class MyProfileChangedMessage : MvxMessage
    {
        public MyProfileChangedMessage(object sender, IReadonlyAnglerDetailModel myProfile)
            : base(sender)
        {
            MyProfile = myProfile;
        }

        public IReadonlyAnglerDetailModel MyProfile { get; }
    }
}

using RenvaRex.Core.Models.TackleGear;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Messages.TackleGear
{
    /// <summary>
    /// Sent when a product was added to or removed from the user's tackle box; GearSummary
    /// carries the new InUserTackleBox state.
    /// </summary>
    public class MyTackleBoxChangedMessage : MvxMessage
    {
        public MyTackleBoxChangedMessage(object sender, GearSummary gearSummary)
            : base(sender)
        {
            GearSummary = gearSummary;
        }

        public GearSummary GearSummary { get; }
    }
}

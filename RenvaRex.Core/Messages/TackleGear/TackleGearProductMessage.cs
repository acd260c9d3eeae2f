using RenvaRex.Core.Models.TackleGear;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Messages.TackleGear
{
    /// <summary>
    /// Sent after a custom tackle gear product was created, updated or deleted.
    /// </summary>
    public class TackleGearProductMessage : MvxMessage
    {
        public TackleGearProductMessage(object sender, TackleGearProduct tackleGear, TackleGearOperation operation)
            : base(sender)
        {
            TackleGear = tackleGear;
            Operation = operation;
        }

        public TackleGearProduct TackleGear { get; }

        public TackleGearOperation Operation { get; }
    }
}

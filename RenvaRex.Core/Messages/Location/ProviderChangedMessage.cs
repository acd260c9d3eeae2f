using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Messages.Location
{
    /// <summary>
    /// Published when the device's location providers were switched on or off.
    /// </summary>
    public class ProviderChangedMessage : MvxMessage
    {
        public ProviderChangedMessage(object sender)
            : base(sender)
        {
        }
    }
}

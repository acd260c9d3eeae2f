using RenvaRex.Core.Models.Maps;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages
{
    /// <summary>
    /// Sent when the active map mode changed or was saved.
    /// </summary>
    public class MapModeUpdatedMessage : MvxMessage
    {
        public MapModeUpdatedMessage(object sender, MapMode mapMode)
            : base(sender)
        {
            MapMode = mapMode;
        }

        public MapMode MapMode { get; }
    }
}

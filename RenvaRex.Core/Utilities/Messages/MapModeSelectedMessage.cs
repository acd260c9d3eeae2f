using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages
{
    /// <summary>
    /// Sent after a map mode became the active one.
    /// </summary>
    public class MapModeSelectedMessage : MvxMessage
    {
        public MapModeSelectedMessage(object sender, string mapModeId)
            : base(sender)
        {
            MapModeId = mapModeId;
        }

        public string MapModeId { get; }
    }
}

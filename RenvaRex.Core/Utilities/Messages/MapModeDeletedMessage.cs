using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages
{
    /// <summary>
    /// Sent after a map mode was deleted.
    /// </summary>
    public class MapModeDeletedMessage : MvxMessage
    {
        public MapModeDeletedMessage(object sender, string mapModeId)
            : base(sender)
        {
            MapModeId = mapModeId;
        }

        public string MapModeId { get; }
    }
}

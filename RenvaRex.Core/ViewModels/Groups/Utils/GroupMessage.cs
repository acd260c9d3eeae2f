using RenvaRex.Core.Models.Groups;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Groups.Utils
{
    /// <summary>
    /// Announces that a group was created, updated or deleted, carrying the group as it is now.
    /// </summary>
    public class GroupMessage : MvxMessage
    {
        public IReadonlyGroup Group { get; }

        public GroupMessageAction Action { get; }

        public GroupMessage(object sender, IReadonlyGroup group, GroupMessageAction action)
            : base(sender)
        {
            Group = group;
            Action = action;
        }
    }
}

/*
 * Carries the entity chosen for a mention to event handlers.
 */
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Utilities.RichText;

public class MentionEventArgs : EventArgs
{
    public FAEntity Entity { get; }

    public MentionEventArgs(FAEntity entity)
    {
        Entity = entity;
    }
}

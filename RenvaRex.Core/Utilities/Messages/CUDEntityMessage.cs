using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages
{
    /// <summary>
    /// Sent after an entity of type T was created, updated or deleted.
    /// </summary>
    public class CUDEntityMessage<T> : MvxMessage
    {
        public CUDEntityMessage(object sender, T entity, CUDOperation operation)
            : base(sender)
        {
            Entity = entity;
            Operation = operation;
        }

        public T Entity { get; }

        public CUDOperation Operation { get; }
    }
}

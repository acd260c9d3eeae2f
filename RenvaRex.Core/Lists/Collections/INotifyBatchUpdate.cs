/*
 * Events a list raises around batched updates: a request to update, the batch itself, and its
 * completion.
 */
namespace RenvaRex.Core.Lists.Collections
{
    using System;

    public interface INotifyBatchUpdate
    {
        public event EventHandler<CompletableEventArgs> OnWantsToUpdate;
        
        public event EventHandler<BatchUpdateEventArgs> OnBatchUpdate;

        public event EventHandler<EventArgs> AfterBatchUpdate;
    }
}

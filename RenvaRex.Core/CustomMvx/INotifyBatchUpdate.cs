/*
 * Declares an event contract for announcing batch updates, with Start and End states.
 */
using System;

namespace RenvaRex.Core.CustomMvx
{
    public interface INotifyBatchUpdate
    {
        event EventHandler<BatchUpdateEventArgs> OnBatchUpdate;
    }

    public enum BatchUpdateState
    {
        Start, End
    }
}

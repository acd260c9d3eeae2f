namespace RenvaRex.Core.Lists.Collections
{
    /// <summary>
    /// Raised at the start and end of a batch of collection changes. A handler that needs time can
    /// set Task; the collection awaits it before going on.
    /// </summary>
    public class BatchUpdateEventArgs : EventArgs
    {
        public BatchUpdateEventArgs(BatchUpdateState state)
        {
            State = state;
        }

        public BatchUpdateState State { get; }

        public Task Task { get; set; } = Task.CompletedTask;
    }
}

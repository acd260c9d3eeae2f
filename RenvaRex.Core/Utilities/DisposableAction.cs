using System;

namespace RenvaRex.Core.Utilities
{
    /// <summary>
    /// Runs an action when disposed (once), so a using block can undo a temporary state.
    /// </summary>
    public class DisposableAction : IDisposable
    {
        private Action _action;

        public DisposableAction(Action action)
        {
            _action = action;
        }

        public void Dispose()
        {
            var action = _action;
            _action = null;
            action?.Invoke();
        }
    }
}

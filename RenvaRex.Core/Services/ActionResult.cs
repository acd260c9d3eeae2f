/*
 * Result objects an action reports to the retry loop: a failure with message, title and retry
 * flag, an abort, a success carrying a value, and a failure that still carries a value. Each fixes
 * its Type at construction so callers can switch on it.
 */
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.Services
{
    public class ActionResultFailed : IActionResult, IActionResultMessage, IActionResultRetryable
    {
        public ActionResultType Type { get; } = ActionResultType.Failed;
        public string Title { get; set; }
        public string Message { get; }
        /// <summary>
        /// Failures are retryable unless a caller turns this off.
        /// </summary>
        public bool CanRetry { get; set; } = true;

        /// <summary>
        /// Without a title the shared generic oops text is used.
        /// </summary>
        public ActionResultFailed(string message) : this(message, Strings.OopsExclamationMark)
        {
        }

        public ActionResultFailed(string message, string title)
        {
            Message = message;
            Title = title;
        }
    }

    public class ActionResultAbort : IActionResult
    {
        public ActionResultType Type { get; } = ActionResultType.Abort;

        public ActionResultAbort()
        {
        }
    }

    public class ActionResultSuccess<T> : IActionResult, IActionResult<T>
    {
        public T Result { get; }
        public ActionResultType Type { get; } = ActionResultType.Success;

        public ActionResultSuccess(T result)
        {
            Result = result;
        }
    }

    public class ActionResultFailedWithResult<T>: ActionResultFailed, IActionResult<T>
    {
        public T Result { get; }
        
        public ActionResultFailedWithResult(T result, string message) : base(message)
        {
            Result = result;
        }

        public ActionResultFailedWithResult(T result, string message, string title) : base(message, title)
        {
            Result = result;
        }
    }
}

/*
 * Settings read by RetryableService.ExecuteApiAsync: success mapping, hooks around error display,
 * alert deferral, an error mode defaulting to Display, and an error code manager created per
 * options instance.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services;

public class RetryableOptions<T>
{
    public Func<T, IActionResult> MapSuccessfulResult { get; set; }
    public Func<ApiServiceException, Task> DoBeforeDisplayAsync { get; set; }
    public Func<ApiServiceException, Task> DoAfterDisplayAsync { get; set; }
    public bool DisplayAlertCreationDeferred { get; set; }
    public ErrorHandlingType HandleErrorAs { get; set; } = ErrorHandlingType.Display;
    public ErrorCodeManager ErrorCodeManager { get; } = new ErrorCodeManager();
}

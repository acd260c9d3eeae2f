/*
 * Describes how one server error code is shown: replacement message, title, retry and translation
 * flags.
 */
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.Services;

public class ErrorCode
{
    public string Code { get; set; }
    public string CustomMessage { get; set; }
    public string Title { get; set; }
    public bool CanRetry { get; set; } = true;
    public bool ShouldTranslate { get; set; } = true;
}

namespace RenvaRex.Core.Services.Retryable.Utils;

/// <summary>
/// Turns an API failure into the message shown to the user.
/// </summary>
public interface IErrorCodeManager
{
    ErrorTranslation Translate(ApiServiceException exception);
}

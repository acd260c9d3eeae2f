using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services.Retryable.Utils;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Services;

/// <summary>
/// Translates API error codes into user messages. Lookup order: codes added with Add, the
/// entity codes known for the type given to SetEntityType, the server's own message when asked
/// for, the default message, and finally the general server error.
/// </summary>
public class ErrorCodeManager : IErrorCodeManager
{
    /// <summary>
    /// Codes the API answers for an entity that was deleted or can no longer be seen.
    /// </summary>
    private static readonly string[] EntityNotAvailableCodes = { "P-001", "P-002" };

    private readonly List<ErrorCode> _errorCodes = new();
    private string _defaultMessage;
    private bool _defaultCanRetry = true;
    private EntityType? _entityType;
    private bool _showApiExceptionMessage;

    /// <summary>
    /// A later code with the same Code replaces the earlier one.
    /// </summary>
    public ErrorCodeManager Add(ErrorCode errorCode)
    {
        _errorCodes.RemoveAll(e => e.Code == errorCode.Code);
        _errorCodes.Add(errorCode);
        return this;
    }

    /// <summary>
    /// Message for codes nobody translated; a null message keeps the general server error but
    /// still sets whether a retry is offered.
    /// </summary>
    public ErrorCodeManager SetDefaultMessage(string message, bool canRetry = true)
    {
        _defaultMessage = message;
        _defaultCanRetry = canRetry;
        return this;
    }

    public ErrorCodeManager SetEntityType(EntityType entityType)
    {
        _entityType = entityType;
        return this;
    }

    /// <summary>
    /// Untranslated codes show the message the server sent.
    /// </summary>
    public ErrorCodeManager ShowApiExceptionErrorMessageAsDefaultMessage()
    {
        _showApiExceptionMessage = true;
        return this;
    }

    public ErrorTranslation Translate(ApiServiceException exception)
    {
        var code = exception?.ErrorCode;

        var errorCode = _errorCodes.FirstOrDefault(e => e.Code == code);
        if (errorCode != null)
        {
            return new ErrorTranslation
            {
                Message = errorCode.ShouldTranslate ? errorCode.CustomMessage ?? DefaultMessage() : exception.Message,
                Title = errorCode.Title,
                CanRetry = errorCode.CanRetry
            };
        }

        if (_entityType.HasValue && EntityNotAvailableCodes.Contains(code))
        {
            return new ErrorTranslation
            {
                Message = string.Format(Strings.ThisXIsNotAvailable, _entityType.Value.Singularize()),
                CanRetry = false
            };
        }

        if (_showApiExceptionMessage && !string.IsNullOrEmpty(exception?.Message))
        {
            return new ErrorTranslation
            {
                Message = exception.Message,
                CanRetry = _defaultCanRetry
            };
        }

        return new ErrorTranslation
        {
            Message = DefaultMessage(),
            CanRetry = _defaultCanRetry
        };
    }

    private string DefaultMessage() => _defaultMessage ?? Strings.GeneralServerErrorMessage;
}

namespace RenvaRex.Core.Services.Retryable.Utils;

/// <summary>
/// Likes and unlikes entities for the shared services.
/// </summary>
public interface ILikesHelper
{
}

namespace RenvaRex.Core.Services.Retryable.Utils;

/// <summary>
/// The likes helper that the shared services hand on; its callers call no member of it yet.
/// </summary>
public class LikesHelper : ILikesHelper
{
}

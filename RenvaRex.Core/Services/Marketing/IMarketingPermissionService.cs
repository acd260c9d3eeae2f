/*
 * One void call, AuthorizeTrackingIfNeeded, that reports no result back.
 */
namespace RenvaRex.Core.Services.Marketing;

public interface IMarketingPermissionService
{
    void AuthorizeTrackingIfNeeded();
}

using System.Collections.Generic;
using RenvaRex.Core.Services.Marketing;

namespace RenvaRex.Core.Utilities.Announcements;

/// <summary>
/// In-app messages are configured on the engagement platform and triggered by custom events: an
/// action the user performed is sent as such an event, and the platform shows the messages it
/// triggers.
/// </summary>
public class InAppMessageManager : IInAppMessageManager
{
    private readonly IBrazeService _brazeService;

    public InAppMessageManager(IBrazeService brazeService)
    {
        _brazeService = brazeService;
    }

    public Task ActionPerformed(string action)
    {
        if (!string.IsNullOrEmpty(action))
            _brazeService.TrackEvent(action, new Dictionary<string, object>());

        return Task.CompletedTask;
    }
}

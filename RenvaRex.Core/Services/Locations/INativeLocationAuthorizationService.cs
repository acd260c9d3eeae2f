/*
 * Wraps the platform's location permission state: several bool flags, an AuthorizationStatus, a
 * StatusChanged event, and methods to open settings or enable services.
 */
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Locations;
public interface INativeLocationAuthorizationService
{
    /// <summary>
    /// Handlers are Func&lt;Task&gt;; when several are subscribed, a plain invoke returns only the
    /// last handler's Task, so awaiting it does not wait for the others.
    /// </summary>
    event Func<Task> StatusChanged;

    bool IsRequestMandatoryForPlatform { get; }

    bool IsAuthorized { get; }

    bool IsDenied { get; }

    bool IsServicesEnabled { get; }

    bool IsEnabledAndGranted { get; }

    bool IsServicesAvailable { get; }

    AuthorizationStatus Status { get; }

    void OpenLocationSettings();

    Task EnableLocationServicesAsync(Action beforeOpenAppSettings = null);
}

using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Registration;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.ViewModels.Registration.Utilities;

/// <summary>
/// Handles tracking events for the user onboarding flow via analytics services
/// </summary>
public class UserOnboardingEventTracker : IUserOnboardingEventTracker
{
    private readonly IMarketingTracker _marketingTracker;
    private readonly IBrazeService _brazeService;
    private readonly ILog _log;
    
    public UserOnboardingEventTracker(IMarketingTracker marketingTracker, IBrazeService brazeService, ILog log)
    {
        _marketingTracker = marketingTracker;
        _brazeService = brazeService;
        _log = log;
    }
    
    /// <summary>
    /// Track events received in an onboarding response via analytics services
    /// </summary>
    /// <param name="response">The onboarding response data to track, or null if no data is available</param>
    /// <remarks>
    /// Events will be directed to subscribed services for their handling.
    /// Any errors during tracking are logged enough details for our team to follow up.
    /// </remarks>
    public void TrackResponseEvents(OnboardingGet? response)
    {
        // Null or empty events end early without any logging.
        if (response?.Events == null || response.Events.Length == 0)
        {
            return;
        }

        // Each event already catches its own errors. This outer catch handles a failure in the
        // enumeration itself, so one bad event never stops the rest.
        try
        {
            foreach (var eventData in response.Events)
            {
                 TrackResponseEvent(eventData);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }
    }

    // Track individual events   
    private void TrackResponseEvent(OnboardingGet.Event eventData)
    {
        try
        {
            if (eventData.Properties == null || eventData.Properties.Length == 0)
            {
                // Events without properties are sent by name only, not with an empty dictionary.
                _marketingTracker.TrackEvent(eventData.Name);
                return;
            }

            var eventProperties = new Dictionary<string, object>();
            foreach (var propertyData in eventData.Properties)
            {
                // Properties with no name are skipped. A repeated name keeps its last value.
                if (!string.IsNullOrEmpty(propertyData.Name))
                {
                    // A null value is sent as an empty string, so the tracker never gets a null
                    // property.
                    eventProperties[propertyData.Name] = propertyData.Value ?? "";
                }
            }

            _marketingTracker.TrackEvent(eventData.Name, eventProperties);
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }
    }

    /// <summary>
    /// Track the event when onboarding is started by the user.
    /// </summary>
    /// <param name="isNewUser">Indicates whether the user is new.</param>
    public void TrackOnboardingStarted(bool isNewUser)
    {
        var eventProperties = new Dictionary<string, object>
        {
            { "new_user", isNewUser }
        };
        
        // Start and completion go to both Braze and the marketing tracker with the same
        // properties. Neither call is wrapped in a try, so an exception reaches the caller.
        _brazeService.TrackEvent("onboarding_started", eventProperties);
        _marketingTracker.TrackEvent("onboarding_started", eventProperties);
    }

    /// <summary>
    /// Track the event when onboarding is completed by the user.
    /// </summary>
    /// <param name="isNewUser">Indicates whether the user is new.</param>
    public void TrackOnboardingCompleted(bool isNewUser)
    {
        var eventProperties = new Dictionary<string, object>
        {
            { "new_user", isNewUser }
        };
        
        _brazeService.TrackEvent("onboarding_completed", eventProperties);
        _marketingTracker.TrackEvent("onboarding_completed", eventProperties);
    }
}

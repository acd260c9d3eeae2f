/*
 * Identifies the user, sets user properties and super properties as string-keyed object
 * dictionaries, tracks named events with or without values, and resets.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Services.Marketing;

public interface IMixPanelService
{
    void SetUserId(string userId);

    void SetUserInfo(IDictionary<string, object> userParameters);

    void SetSuperProperties(IDictionary<string, object> superProperties);

    void TrackEvent(string name);

    void TrackEvent(string name, IDictionary<string, object> values);

    void Reset();
}

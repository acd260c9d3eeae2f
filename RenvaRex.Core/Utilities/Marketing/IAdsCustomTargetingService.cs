/*
 * Exposes a map from targeting key to a list of values, and a method that triggers a custom
 * targeting update.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdsCustomTargetingService
    {
        Dictionary<string, List<string>> CustomTarget { get; }
        void TriggerCustomTargetingUpdate();
    }
}

/*
 * Contract for community feedback on an entity's features, keyed by entity id and type: a summary
 * across users, the current user's own answers, and posting or deleting the answer for one numeric
 * feature id.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.CommunityFeedback;
using RenvaRex.Core.ViewModels.Components.CommunityFeedback;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.CommunityFeedback;

public interface IEntityFeaturesService
{
    Task<IEnumerable<EntityFeatureFeedback>> GetEntityFeaturesSummary(string entityId, EntityType entityType, CancellationToken cancellationToken);

    Task<IEnumerable<UserEntityFeatureFeedback>> GetCurrentUserEntityFeaturesFeedback(string entityId, EntityType entityType, CancellationToken cancellationToken);

    Task PostEntityFeatureFeedback(string entityId, EntityType entityType, int featureId, EntityFeatureFeedbackAnswer answer, CancellationToken cancellationToken);

    /// <summary>
    /// Deletion takes no answer, only the feature id.
    /// </summary>
    Task DeleteEntityFeatureFeedback(string entityId, EntityType entityType, int featureId, CancellationToken cancellationToken);
}

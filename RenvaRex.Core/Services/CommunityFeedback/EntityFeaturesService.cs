/*
 * Reads and writes per-feature community feedback for an entity through the REST service inherited
 * from BaseRestApiService. Every method builds its URL from the entity type's plural route segment
 * and the entity id, so the same four calls serve any EntityType that ToPluralRouteString maps.
 * The two reads return only the deserialized body and drop the other two tuple elements. The two
 * writes put everything in the query string and send no body.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.CommunityFeedback;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components.CommunityFeedback;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.CommunityFeedback;

public class EntityFeaturesService : BaseRestApiService, IEntityFeaturesService
{
    #region constructor

    public EntityFeaturesService(
        INetworking networking,
        IRestApiService restApiService,
        IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    #endregion

    #region public

    public async Task<IEnumerable<EntityFeatureFeedback>> GetEntityFeaturesSummary(string entityId, EntityType entityType, CancellationToken cancellationToken)
    {
        // Uses the feedback-summary route, while GetCurrentUserEntityFeaturesFeedback uses the
        // plain feedback route on the same entity.
        var url = $"https://general.service.example/api/{entityType.ToPluralRouteString()}/{entityId}/feedback-summary";
        var (response, _, _) = await _restApiService.Get<IEnumerable<EntityFeatureFeedback>>(url, null, true, cancellationToken);

        return response;
    }

    public async Task<IEnumerable<UserEntityFeatureFeedback>> GetCurrentUserEntityFeaturesFeedback(
        string entityId, 
        EntityType entityType,
        CancellationToken cancellationToken)
    {
        // The URL names no user, so this method does not choose which user's feedback comes back.
        var url = $"https://general.service.example/api/{entityType.ToPluralRouteString()}/{entityId}/feedback";
        var (response, _, _) = await _restApiService.Get<IEnumerable<UserEntityFeatureFeedback>>(url, null, true, cancellationToken);

        return response;
    }

    public async Task PostEntityFeatureFeedback(
        string entityId, 
        EntityType entityType,
        int featureId,
        EntityFeatureFeedbackAnswer answer,
        CancellationToken cancellationToken)
    {
        // The answer enum is sent as its integer value: feature 4 with an answer whose value is 1
        // gives ?feature=4&value=1.
        var url = $"https://general.service.example/api/{entityType.ToPluralRouteString()}/{entityId}/feedback?feature={featureId}&value={(int)answer}";

        await _restApiService.Post<object, object>(url, null, null, true, cancellationToken);
    }

    public async Task DeleteEntityFeatureFeedback(
        string entityId,
        EntityType entityType,
        int featureId,
        CancellationToken cancellationToken)
    {
        // Uses the same route and feature parameter as the post but with no value, so only the
        // feature id selects what is removed.
        var url = $"https://general.service.example/api/{entityType.ToPluralRouteString()}/{entityId}/feedback?feature={featureId}";

        await _restApiService.Delete<object>(url, null, true, cancellationToken);
    }

    #endregion
}

/*
 * Feeds URLs and push-notification payloads through DeepLinkingHintFactory and flattens each
 * resulting hint with Describe into one string that a case can compare. Short handles in links are
 * resolved through the IDeepLinkingService given to the factory, which HandleService answers here.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.DeepLinking;

namespace RenvaRex.Tests.Core;

/// <summary>
/// Links and notification data turned into the hints that DeepLinkingNavigatorCore dispatches on
/// (Utilities/DeepLinking): the screen, the entity it shows with its parents, and the parameters.
/// </summary>
public class DeepLinkingTests
{
    private readonly DeepLinkingHintFactory _factory = new(new HandleService());

    [Theory]
    [InlineData("renvarex://map", "Map")]
    [InlineData("https://renvarex.com/angler/42?tab=waypoints", "UserProfile User:42 tab=waypoints")]
    [InlineData("https://www.renvarex.com/groups/g7/requests", "GroupRequests Group:g7")]
    [InlineData("renvarex://catches/p9/comments/c3", "PostComments Comment:c3<Catch:p9")]
    [InlineData("renvarex://password-reset?userId=7&code=a%2Bb", "PasswordReset userId=7 code=a+b")]
    [InlineData("https://renvarex.com/l/bigbass", "UserProfile User:42")]
    public async Task Link_opens_the_screen_it_names(string url, string hint)
    {
        // ShouldHandle must accept each link before Create is asked to build a hint from it.
        Assert.True(_factory.ShouldHandle(url));
        Assert.Equal(hint, Describe(await _factory.Create(url)));
    }

    [Fact]
    public void Notification_names_the_screen_and_the_entity_with_its_parents()
    {
        // Unlike the URL overload, this overload is synchronous. The source key is expected to
        // come through among the view parameters.
        var hint = _factory.Create(new Dictionary<string, string>
        {
            ["view"] = "PostComments",
            ["entityId"] = "r1",
            ["entityType"] = "Reply",
            ["parentEntityId"] = "c1",
            ["parentEntityType"] = "Comment",
            ["grandParentEntityId"] = "p1",
            ["grandParentEntityType"] = "Catch",
            ["source"] = "push",
        });

        Assert.Equal("PostComments Reply:r1<Comment:c1<Catch:p1 source=push", Describe(hint));
    }

    /// <summary>
    /// A foreign host, an unknown path and a section without an entity id are each expected to make
    /// Create throw ArgumentException instead of returning a hint.
    /// </summary>
    [Theory]
    [InlineData("https://example.org/groups/1")]
    [InlineData("renvarex://nowhere/1")]
    [InlineData("https://renvarex.com/catches")]
    public async Task Link_that_names_no_screen_of_the_app_is_refused(string url)
    {
        await Assert.ThrowsAsync<ArgumentException>(() => _factory.Create(url));
    }

    /// <summary>
    /// The output is the view name, then the entity chain joined by "&lt;" from the entity up
    /// through each ParentEntity, then every view parameter as key=value, all separated by spaces.
    /// A null entity or a null parameter list adds nothing.
    /// </summary>
    private static string Describe(DeepLinkingHint hint)
    {
        var parts = new List<string> { hint.View.ToString() };
        var chain = new List<string>();
        for (var entity = hint.Entity; entity != null; entity = entity.ParentEntity)
            chain.Add($"{entity.EntityType}:{entity.Id}");
        if (chain.Count > 0)
            parts.Add(string.Join("<", chain));
        parts.AddRange(hint.ViewParameters?.Select(p => $"{p.Key}={p.Value}") ?? []);
        return string.Join(" ", parts);
    }

    /// <summary>The server's answer for short link handles: "bigbass" is angler 42.</summary>
    private sealed class HandleService : IDeepLinkingService
    {
        /// <summary>
        /// Only the handle "bigbass" resolves. Any other handle yields a null entity.
        /// </summary>
        public Task<DeepLinkingEntity> GetEntityFromHandleAsync(string handle, CancellationToken cancellationToken) =>
            Task.FromResult(handle == "bigbass" ? new DeepLinkingEntity { Id = "42", EntityType = EntityType.User } : null);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Utilities.DeepLinking
{
    /// <summary>
    /// Builds deep link hints from the app's links and from notification parameters.
    /// A link is either "renvarex://PATH" or "https://HOST/PATH" on one of the app's web hosts;
    /// PATH names the screen ("map", "forecast", "groups/ID", "angler/ID?tab=waypoints", a post as
    /// "catches/ID", a short link as "l/HANDLE"...) and the query becomes the view parameters.
    /// Notification parameters carry "view" (a DeepLinkingView name), "entityId", "entityType"
    /// and the same for "parentEntity..." and "grandParentEntity...", or a "url" that is read as
    /// a link; every other pair becomes a view parameter.
    /// </summary>
    public class DeepLinkingHintFactory : IDeepLinkingHintFactory
    {
        public const string AppScheme = "renvarex";

        private static readonly string[] WebHosts = { "renvarex.example", "renvarex.com" };

        /// <summary>
        /// Screens reached by a path without an id.
        /// </summary>
        private static readonly Dictionary<string, DeepLinkingView> ViewRoutes = new(StringComparer.OrdinalIgnoreCase)
        {
            ["map"] = DeepLinkingView.Map,
            ["map/settings"] = DeepLinkingView.Map,
            ["map/modes"] = DeepLinkingView.Map,
            ["forecast"] = DeepLinkingView.Forecast,
            ["discover"] = DeepLinkingView.Discover,
            ["feeds"] = DeepLinkingView.Feeds,
            ["groups"] = DeepLinkingView.GroupsDiscover,
            ["pages"] = DeepLinkingView.PagesDiscover,
            ["anglers"] = DeepLinkingView.FindAnglers,
            ["fishspecies"] = DeepLinkingView.FishSpecies,
            ["bodiesofwater"] = DeepLinkingView.BodyOfWater,
            ["invite"] = DeepLinkingView.InviteToApp,
            ["feedback"] = DeepLinkingView.Feedback,
            ["feedback/banner"] = DeepLinkingView.FeedbackBanner,
            ["review"] = DeepLinkingView.LeaveReview,
            ["tutorials"] = DeepLinkingView.QuickTipVideoTutorials,
            ["activities"] = DeepLinkingView.Activities,
            ["settings"] = DeepLinkingView.MoreMenu,
            ["settings/notifications"] = DeepLinkingView.NotificationSettings,
            ["profile/edit"] = DeepLinkingView.UserProfileEdit,
            ["region"] = DeepLinkingView.SetFishingRegion,
            ["catchstats"] = DeepLinkingView.CatchStats,
            ["create"] = DeepLinkingView.CreatePostPopUp,
            ["login"] = DeepLinkingView.Login,
            ["login/email"] = DeepLinkingView.LoginWithEmail,
            ["password-reset"] = DeepLinkingView.PasswordReset,
            ["verify"] = DeepLinkingView.EmailVerification,
            ["success"] = DeepLinkingView.EmailVerification,
        };

        private readonly IDeepLinkingService _deepLinkingService;

        public DeepLinkingHintFactory(IDeepLinkingService deepLinkingService)
        {
            _deepLinkingService = deepLinkingService;
        }

        /// <summary>
        /// Only decides whether a link belongs to the app, not whether a route exists, so Create
        /// can still throw for an accepted link.
        /// </summary>
        public bool ShouldHandle(string url)
        {
            // Relative or malformed links return false instead of throwing.
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return false;
            }

            if (string.Equals(uri.Scheme, AppScheme, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp)
                && WebHosts.Any(host => uri.Host.Equals(host, StringComparison.OrdinalIgnoreCase) || uri.Host.EndsWith("." + host, StringComparison.OrdinalIgnoreCase));
        }

        public DeepLinkingHint Create(IDictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                return null;
            }

            // A url parameter wins over view. It goes through path routing only, without
            // ShouldHandle or the server, so short links are not resolved here; an unparseable url
            // throws UriFormatException.
            if (parameters.TryGetValue("url", out var url) && !string.IsNullOrWhiteSpace(url))
            {
                return CreateFromPath(GetSegments(new Uri(url)), ParseQuery(new Uri(url).Query));
            }

            // A missing or unknown view throws instead of returning null. Names match ignoring
            // case, and numeric strings also parse, even values outside the enum.
            if (!parameters.TryGetValue("view", out var viewName) || !Enum.TryParse<DeepLinkingView>(viewName, true, out var view))
            {
                throw new ArgumentException($"The notification names no known view: {viewName}");
            }

            return new DeepLinkingHint
            {
                View = view,
                Entity = ReadEntity(parameters, "entity", ReadEntity(parameters, "parentEntity", ReadEntity(parameters, "grandParentEntity", null))),
                ViewParameters = parameters
                    .Where(pair => pair.Key != "view" && !pair.Key.EndsWith("EntityId", StringComparison.OrdinalIgnoreCase) && !pair.Key.EndsWith("EntityType", StringComparison.OrdinalIgnoreCase))
                    .ToDictionary(pair => pair.Key, pair => pair.Value)
            };
        }

        public async Task<DeepLinkingHint> Create(string url)
        {
            // Rejected links throw rather than return null.
            if (!ShouldHandle(url))
            {
                throw new ArgumentException($"Not a link of the app: {url}");
            }

            var uri = new Uri(url);
            var segments = GetSegments(uri);
            var query = ParseQuery(uri.Query);

            // A short link names an entity by its handle, which the server resolves.
            if (segments.Length == 2 && segments[0].Equals("l", StringComparison.OrdinalIgnoreCase))
            {
                // A handle the server does not resolve, or an entity type with no screen, gives a
                // null hint rather than an exception.
                var entity = await _deepLinkingService.GetEntityFromHandleAsync(segments[1], CancellationToken.None);
                return CreateForEntity(entity, query);
            }

            return CreateFromPath(segments, query);
        }

        private DeepLinkingHint CreateFromPath(string[] segments, IDictionary<string, string> query)
        {
            // Segments are unescaped and empty ones dropped, so "map//settings/" matches
            // "map/settings"; lookup ignores case.
            var path = string.Join("/", segments);
            // Fixed routes come first, so "groups" alone opens discovery while "groups/ID" opens a
            // group.
            if (ViewRoutes.TryGetValue(path, out var view))
            {
                return new DeepLinkingHint { View = view, ViewParameters = query };
            }

            if (segments.Length >= 2)
            {
                var id = segments[1];
                // An unknown third segment falls back to the entity's main screen, e.g.
                // "groups/ID/anything" opens the group.
                var sub = segments.Length > 2 ? segments[2].ToLowerInvariant() : null;

                switch (segments[0].ToLowerInvariant())
                {
                    case "angler":
                    case "anglers":
                        return Hint(sub == "gear" ? DeepLinkingView.UserProfileGear : DeepLinkingView.UserProfile, id, EntityType.User, query);
                    case "groups":
                        return Hint(sub == "requests" ? DeepLinkingView.GroupRequests : DeepLinkingView.GroupDetails, id, EntityType.Group, query);
                    case "pages":
                        return Hint(DeepLinkingView.FAPageDetails, id, EntityType.Page, query);
                    case "announcements":
                        // The announcement id travels as the entity id, with no entity type.
                        return Hint(DeepLinkingView.GlobalAnnouncement, id, EntityType.Unknown, query);
                    case "create":
                        // Here the second segment is an entity type name, not an id; an unknown
                        // name gives a null hint instead of throwing.
                        return Enum.TryParse<EntityType>(id, true, out var createType)
                            ? Hint(DeepLinkingView.CreateEntity, null, createType, query)
                            : null;
                }

                // A post: "catches/ID", or its comments: "catches/ID/comments/COMMENT_ID".
                var postType = FindPostType(segments[0]);
                if (postType != null)
                {
                    var post = new DeepLinkingEntity { Id = id, EntityType = postType.Value };
                    // Comments need a fourth segment; "catches/ID/comments" alone opens the post.
                    if (sub == "comments" && segments.Length > 3)
                    {
                        var comment = new DeepLinkingEntity { Id = segments[3], EntityType = EntityType.Comment, ParentEntity = post };
                        return new DeepLinkingHint { View = DeepLinkingView.PostComments, Entity = comment, ViewParameters = query };
                    }

                    return new DeepLinkingHint { View = DeepLinkingView.PostDetail, Entity = post, ViewParameters = query };
                }
            }

            // Any unmatched path throws, including a web link with no path at all.
            throw new ArgumentException($"No screen for the link path: {path}");
        }

        private static DeepLinkingHint CreateForEntity(DeepLinkingEntity entity, IDictionary<string, string> query)
        {
            if (entity == null)
            {
                return null;
            }

            // Replies open the comments screen like comments; types with no screen give null.
            DeepLinkingView? view = entity.EntityType switch
            {
                EntityType.User => DeepLinkingView.UserProfile,
                EntityType.Group => DeepLinkingView.GroupDetails,
                EntityType.Page => DeepLinkingView.FAPageDetails,
                EntityType.Comment or EntityType.Reply => DeepLinkingView.PostComments,
                _ when entity.EntityType.IsPost() => DeepLinkingView.PostDetail,
                _ => null
            };

            return view == null ? null : new DeepLinkingHint { View = view.Value, Entity = entity, ViewParameters = query };
        }

        private static DeepLinkingHint Hint(DeepLinkingView view, string id, EntityType type, IDictionary<string, string> query)
        {
            return new DeepLinkingHint
            {
                View = view,
                Entity = new DeepLinkingEntity { Id = id, EntityType = type },
                ViewParameters = query
            };
        }

        private static EntityType? FindPostType(string routeSegment)
        {
            // Scans every entity type on each call; the first post type whose plural route matches
            // wins.
            foreach (EntityType type in Enum.GetValues(typeof(EntityType)))
            {
                if (type.IsPost() && type.ToPluralRouteString().Equals(routeSegment, StringComparison.OrdinalIgnoreCase))
                {
                    return type;
                }
            }

            return null;
        }

        /// <summary>
        /// With the app scheme the host is the first segment ("renvarex://map/modes").
        /// </summary>
        private static string[] GetSegments(Uri uri)
        {
            var path = uri.AbsolutePath.Trim('/');
            // Web links ignore the host, since it is one of the web hosts.
            if (string.Equals(uri.Scheme, AppScheme, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(uri.Host))
            {
                path = string.IsNullOrEmpty(path) ? uri.Host : uri.Host + "/" + path;
            }

            // Unescaping runs after the split, so an escaped "%2F" stays inside one segment.
            return path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
        }

        private static IDictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>();
            foreach (var pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=', 2);
                // A later duplicate key overwrites an earlier one, and a key without "=" maps to
                // "". "+" becomes a space only in values, before unescaping, so "%2B" still yields
                // a plus: "?q=a+b&x" gives q="a b", x="".
                result[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : string.Empty;
            }

            return result;
        }

        private static DeepLinkingEntity ReadEntity(IDictionary<string, string> parameters, string prefix, DeepLinkingEntity parent)
        {
            if (!parameters.TryGetValue(prefix + "Id", out var id) || string.IsNullOrEmpty(id))
            {
                return parent;
            }

            // A missing or unknown type leaves EntityType at the enum's default value.
            parameters.TryGetValue(prefix + "Type", out var typeValue);
            Enum.TryParse<EntityType>(typeValue, true, out var type);

            return new DeepLinkingEntity { Id = id, EntityType = type, ParentEntity = parent };
        }
    }
}

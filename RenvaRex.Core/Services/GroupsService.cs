/*
 * Wraps the group-related REST endpoints behind IGroupsService, building each URL from a base
 * address and handing it to the _restApiService inherited from BaseRestApiService. List reads go
 * through GetPaginated and return the items together with a pagination token from the response
 * headers, which the caller passes back in to get the next page. Writes use Post, Put or Delete,
 * and most of them discard the response. Create and update first pass the Group through
 * CleanGroupModel so that a reduced GroupCreationModel is sent. The three member-list methods all
 * go through one status-based GetMembers overload, and the group feed also stamps every item with
 * the response ID.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Json;
using RenvaRex.Core.Models.ReportIssue;
using RenvaRex.Core.ViewModels.Entity.Base;

namespace RenvaRex.Core.Services;

public class GroupsService : BaseRestApiService, IGroupsService
{
    #region Constructors

    /// <summary>
    /// Passes all three dependencies to BaseRestApiService; this class keeps no fields of its own.
    /// </summary>
    public GroupsService(
        INetworking networking,
        IRestApiService restApiService,
        IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    #endregion

    public async Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetRecommendedGroups(int numberOfItems, 
        string paginationToken, CancellationToken cancellationToken)
    {
        var url = $"{EndpointUrl.GENERAL_FA}api/groups/recommended";
        var (groupList, responseHeaders) = await _restApiService.GetPaginated<IList<IReadonlyGroup>>(url, numberOfItems, (int)FeedDirection.Previous, paginationToken, null, true, cancellationToken);
        // The token is nulled only when the PaginationMoreOlder header is false, so a null return
        // lets the caller treat the list as having no further page.
        return (groupList, responseHeaders.PaginationMoreOlder == false ? null : responseHeaders.PaginationToken);
    }
    
    public async Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetPageGroups(string pageId,
        int numberOfItems, string token, CancellationToken cancellationToken)
    {
        var url = $"{EndpointUrl.GENERAL_FA}api/pages/{pageId}/groups";
        var (groupList, responseHeaders) = await _restApiService.GetPaginated<IList<IReadonlyGroup>>(url, numberOfItems, (int)FeedDirection.Previous, token, null, true, cancellationToken);
        // Returns the header token as it is, without checking PaginationMoreOlder.
        return (groupList, responseHeaders.PaginationToken);
    }

    public async Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetUserGroups(string userId,
        int numberOfItems, string token, CancellationToken cancellationToken)
    {
        var url = $"{EndpointUrl.GENERAL_FA}api/users/{userId}/groups";
        var (groupList, responseHeaders) = await _restApiService.GetPaginated<IList<IReadonlyGroup>>(url, numberOfItems, (int)FeedDirection.Previous, token, null, true, cancellationToken);
        return (groupList, responseHeaders.PaginationToken);
    }

    public async Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetMyGroups(bool includePending,
        int numberOfItems, string token, CancellationToken cancellationToken)
    {
        // A C# bool interpolates as "True" or "False", so the query reads includePending=True or
        // includePending=False.
        var url = $"{EndpointUrl.GENERAL_FA}api/groups/mine?includePending={includePending}";
        var (groupList, responseHeaders) = await _restApiService.GetPaginated<IList<IReadonlyGroup>>(url, numberOfItems, (int)FeedDirection.Previous, token, null, true, cancellationToken);
        return (groupList, responseHeaders.PaginationToken);
    }

    public async Task<(JResponse<GroupSearchResult>, string)> SearchGroups(string searchTerm,
        string tag, string userId, int numberOfItems, string paginationToken, string searchToken, CancellationToken cancellationToken)
    {
        // searchTerm and searchToken are URL-encoded, while tag and userId are inserted as given,
        // so those two must already be valid in a query string.
        var url =
            $"{EndpointUrl.SEARCH_API_FA}group/search?searchText={WebUtility.UrlEncode(searchTerm)}&userId={userId}&numberOfItems={numberOfItems}&tag={tag}&searchToken={WebUtility.UrlEncode(searchToken)}";

        // numberOfItems goes both into the query and to GetPaginated; the remaining GetPaginated
        // arguments keep their defaults, unlike the other list calls here.
        var (groupList, responseHeaders) = await _restApiService.GetPaginated<JResponse<GroupSearchResult>>(url, numberOfItems, paginationToken: paginationToken, cancellationToken: cancellationToken);
        return (groupList, responseHeaders.PaginationToken);
    }

    public async Task CreateGroupAsync(Group group, CancellationToken cancellationToken)
    {
        // Sends the model built by CleanGroupModel rather than the full Group, and ignores the
        // response body.
        await _restApiService.Post<object, GroupCreationModel>($"{EndpointUrl.GENERAL_FA}api/groups", CleanGroupModel(group), cancellationToken: cancellationToken);
    }

    public async Task<int> UpdateGroupAsync(Group group, CancellationToken cancellationToken)
    {
        // The PUT's body is read as an int and returned to the caller through Result.
        var groupVersionResponse = await _restApiService.Put<int, GroupCreationModel>($"{EndpointUrl.GENERAL_FA}api/groups", CleanGroupModel(group), cancellationToken: cancellationToken);
        return groupVersionResponse.Result;
    }

    public async Task DeleteGroupAsync(string groupId, CancellationToken cancellationToken)
    {
        await _restApiService.Delete<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}", cancellationToken: cancellationToken);
    }

    public async Task JoinGroupAsync(string groupId, CancellationToken cancellationToken)
    {
        // The "me" segment makes the request act on the calling account rather than on a given
        // user ID.
        await _restApiService.Post<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/members/me", cancellationToken: cancellationToken);
    }

    public async Task LeaveGroupAsync(string groupId, CancellationToken cancellationToken)
    {
        await _restApiService.Delete<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/members/me", cancellationToken: cancellationToken);
    }

    public async Task DeclineInvitationAsync(string groupId, CancellationToken cancellationToken)
    {
        // Sends the same DELETE on members/me as LeaveGroupAsync.
        await _restApiService.Delete<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/members/me", cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Copies only the fields the create and update endpoints take, so the nested objects of the
    /// Group are not sent in full.
    /// </summary>
    private static GroupCreationModel CleanGroupModel(Group group)
    {
        GroupCreationModel toSendGroup = new GroupCreationModel()
        {
            Id = group.Id,
            PageId = group.Page?.Id,
            RichDescription = group.RichDescription,
            Name = group.Name,
            Tags = group.Tags,
            Visibility = group.Visibility,
            Region = group.Region,
            Rules = group.Rules,
            AllowedPostTypes = group.AllowedPostTypes,
            FeedPrivacy = group.FeedPrivacy,
            JoinPolicy = group.JoinPolicy,
            Version = group.Version
        };

        // Only the photo's MediaUri is carried over into a fresh Media; with no photo, Photo stays
        // unset on the model.
        if (group.Photo != null)
        {
            toSendGroup.Photo = new Media() { MediaUri = group.Photo.MediaUri };
        }

        return toSendGroup;
    }

    public async Task<Group> GetGroupAsync(string id, CancellationToken cancellationToken)
    {
        var groupResponse = await _restApiService.Get<Group>($"{EndpointUrl.GENERAL_FA}api/groups/{id}", cancellationToken: cancellationToken);
        return groupResponse.Result;
    }

    public async Task<(IList<GroupMember> users, string paginationToken)> GetMembers(MemberListStatus status,string groupId, int numberOfItems,
        string paginationToken, CancellationToken cancellationToken)
    {
        // The enum name is lowercased into the route, so MemberListStatus.Pending requests
        // .../members/pending and Active requests .../members/active.
        var path = status.ToString().ToLower();
        var url = $"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/members/{path}";
        var (members, responseHeaders) = await _restApiService.GetPaginated<IList<GroupMember>>(url, numberOfItems, (int)FeedDirection.Previous, paginationToken, null, true, cancellationToken);
        return (members, responseHeaders.PaginationToken);
    }

    public async Task<(IList<GroupMember> users, string paginationToken)> GetJoinRequests(string groupId, int numberOfItems,
        string paginationToken, CancellationToken cancellationToken)
    {
        // Join requests are the Pending member list, fetched through the status-based overload.
        return await GetMembers(MemberListStatus.Pending, groupId, numberOfItems, paginationToken, cancellationToken);
    }

    public async Task<(IList<GroupMember> users, string paginationToken)> GetMembers(string groupId, int numberOfItems,
        string paginationToken, CancellationToken cancellationToken)
    {
        // Without a status argument, this overload lists the Active members.
        return await GetMembers(MemberListStatus.Active, groupId, numberOfItems, paginationToken, cancellationToken);
    }

    public async Task<(IList<GroupMember> users, string paginationToken)> GetBlockedMembers(string groupId,
        int numberOfItems, string paginationToken, CancellationToken cancellationToken)
    {
        // Blocked users are served from their own blocked route, not from members/{status}.
        var url = $"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/blocked";
        var (members, responseHeaders) = await _restApiService.GetPaginated<IList<GroupMember>>(url, numberOfItems, (int)FeedDirection.Previous, paginationToken, null, true, cancellationToken);
        return (members, responseHeaders.PaginationToken);
    }

    public async Task ChangeMembership(string groupId, string userId, MembershipState newState,
        CancellationToken cancellationToken)
    {
        // The state goes into the path as its numeric enum value rather than its name, and no body
        // is sent.
        await _restApiService.Put<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/members/{userId}/{(int)newState}", cancellationToken: cancellationToken);
    }

    public async Task RemoveMember(string groupId, string userId, MembershipState member, CancellationToken cancellationToken)
    {
        // Sends the same DELETE on members/{userId} as DeclineRequest.
        await _restApiService.Delete<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/members/{userId}", cancellationToken: cancellationToken);
    }

    public async Task DeclineRequest(string groupId, string userId, CancellationToken cancellationToken)
    {
        await _restApiService.Delete<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/members/{userId}", cancellationToken: cancellationToken);
    }

    public async Task ApproveAllRequests(string groupId, CancellationToken cancellationToken)
    {
        // Accepts every pending request of the group in a single call.
        await _restApiService.Put<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/members/pending/accept", cancellationToken: cancellationToken);
    }

    public async Task<(IList<FeedItem> feedItems, string paginationToken)> GetGroupFeed(string groupId,
        int numberOfItems, string paginationToken, FeedDirection direction, CancellationToken cancellationToken)
    {
        // The caller's direction is passed on as an int, whereas the other list methods here
        // always send FeedDirection.Previous.
        var url = $"https://feed.renvarex.com/api/feed/group/{groupId}";
        var (feedItemList, responseHeaders) =
            await _restApiService.GetPaginated<IList<FeedItem>>(url, numberOfItems, (int)direction, paginationToken, null, true, cancellationToken);

        // A null list is returned as null without stamping, and the token is still worked out from
        // the headers.
        if (feedItemList != null)
        {
            FillResponseId(feedItemList, responseHeaders);
        }

        return (feedItemList, responseHeaders.PaginationMoreOlder == false ? null : responseHeaders.PaginationToken);
    }
    
    /// <summary>
    /// Gives every item from one response the same ResponseId from that response's headers.
    /// </summary>
    private void FillResponseId(IList<FeedItem> feedItemList, FAResponseHeaders responseHeaders)
    {
        foreach (var feedItem in feedItemList)
        {
            feedItem.ResponseId = responseHeaders.ResponseId;
        }
    }

    public async Task BlockMember(string groupId, string userId, CancellationToken cancellationToken)
    {
        await _restApiService.Post<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/blocked/{userId}", cancellationToken: cancellationToken);
    }

    public async Task UnblockMember(string groupId, string userId, CancellationToken cancellationToken)
    {
        await _restApiService.Delete<object>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/blocked/{userId}", cancellationToken: cancellationToken);
    }

    public async Task<string> ReportGroupIssue(string groupId, int reportReasonType, string reason,
        CancellationToken cancellationToken)
    {
        // The reason code and free text are wrapped in one payload for the report POST.
        var reportIssuePayload = new ReportIssuePayload
        {
            ReportType = reportReasonType,
            Text = reason
        };
        var response = await _restApiService.Post<string, ReportIssuePayload>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/report",
                reportIssuePayload, cancellationToken: cancellationToken);

        // Returns the string the server sends back for the report.
        return response.Result;
    }

    public async Task<string?> ExportGroupMembersAsync(string groupId, CancellationToken cancellationToken)
    {

        // A POST with no body; the server's string result is returned, and the signature allows it
        // to be null.
        var membershipResponse = await _restApiService.Post<string>($"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/members/export", cancellationToken: cancellationToken);
        return membershipResponse.Result;
    }

    public async Task PinPost(string groupId, string postId, EntityType postType, CancellationToken cancellationToken)
    {
        // The route segment comes from the post's EntityType via ToPluralRouteString, and
        // UnpinPost uses the same route with DELETE instead of POST.
        await _restApiService.Post<object, object>(
            $"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/{postType.ToPluralRouteString()}/{postId}/pin", cancellationToken: cancellationToken);
    }

    public async Task UnpinPost(string groupId, string postId, EntityType postType, CancellationToken cancellationToken)
    {
        await _restApiService.Delete<object>(
            $"{EndpointUrl.GENERAL_FA}api/groups/{groupId}/{postType.ToPluralRouteString()}/{postId}/pin", cancellationToken: cancellationToken);
    }

    public async Task<bool> HasPendingRequests(CancellationToken cancellationToken)
    {
        // The endpoint answers with a bool, which is returned directly.
        var result =await _restApiService.Get<bool>($"{EndpointUrl.GENERAL_FA}api/account/groups/pendingrequests", cancellationToken: cancellationToken);
        return result.Result;
    }
}

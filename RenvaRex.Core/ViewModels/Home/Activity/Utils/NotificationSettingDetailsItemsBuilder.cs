/*
 * Produces the rows of a notification-settings detail screen for one chosen section. Each row
 * pairs one flag with a localized title and two switches, and each switch's starting state comes
 * from whether that flag is set in the email or the mobile flag set. Two public Build overloads
 * dispatch by section id. The general, posts and other sections read an account-wide settings
 * model, while the group and page sections read a per-community model. Every private builder is a
 * lazy iterator.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Posts.Community;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils
{
    public class NotificationSettingDetailsItemsBuilder : INotificationSettingDetailsItemsBuilder
    {
        /// <summary>
        /// Returns three rows for General, two for Posts and one for Other. The result is lazy, so
        /// the model is read only when the caller enumerates it, and each enumeration creates fresh
        /// view model instances.
        /// </summary>
        public IEnumerable<NotificationSettingDetailsItemViewModel> Build(NotificationSettingsItemId notificationSettingsItemId, NotificationSettingsModel currentSettings)
        {
            switch (notificationSettingsItemId)
            {
                case NotificationSettingsItemId.General:
                    return BuildGeneralItems(currentSettings);
                case NotificationSettingsItemId.Posts:
                    return BuildPostsItems(currentSettings);
                case NotificationSettingsItemId.Other:
                    return BuildOtherItems(currentSettings);
                default:
                    // Every other id throws, including Group and Page, so those ids must go
                    // through the community overload instead.
                    throw new NotImplementedException("There is no builder for " + notificationSettingsItemId);
            }
        }

        /// <summary>
        /// For Group this yields one or two rows depending on the flag argument, and for Page it
        /// always yields one. The flag defaults to false, so a caller that omits it gets only the
        /// new-posts row for a group.
        /// </summary>
        public IEnumerable<NotificationSettingDetailsCommunityItemViewModel> Build(NotificationSettingsItemId notificationSettingsItemId, 
            NotificationSettingsCommunityModel currentCommunitySettings, 
            bool canChangeReceiveNotificationsOnRequestsToJoin = false)
        {
            switch (notificationSettingsItemId)
            {
                case NotificationSettingsItemId.Group:
                    return BuildGroupItems(currentCommunitySettings, canChangeReceiveNotificationsOnRequestsToJoin);
                case NotificationSettingsItemId.Page:
                    return BuildPageItems(currentCommunitySettings);
                default:
                    throw new NotImplementedException("There is no builder for " + notificationSettingsItemId);
            }
        }

        /// <summary>
        /// A null model does not fail when Build is called; the NullReferenceException surfaces
        /// only when enumeration reaches the first row.
        /// </summary>
        IEnumerable<NotificationSettingDetailsItemViewModel> BuildGeneralItems(NotificationSettingsModel currentSettings)
        {
            // Rows come out in screen order: follow, like, comment. AllowEmail and AllowPush are
            // copied booleans taken at build time, and the row keeps no reference to the model.
            yield return new NotificationSettingDetailsItemViewModel
            {
                NotificationSettingFlag = NotificationSettingFlag.Follow,
                Title = Strings.GetNotificationsWhenSomeoneFollowsYou,
                AllowEmail = currentSettings.EmailSettingsFlags.HasFlag(NotificationSettingFlag.Follow),
                AllowPush = currentSettings.MobileSettingsFlags.HasFlag(NotificationSettingFlag.Follow)
            };
            
            yield return new NotificationSettingDetailsItemViewModel
            {
                NotificationSettingFlag = NotificationSettingFlag.Like,
                Title = Strings.GetNotificationsWhenSomeoneLikesYourPosts,
                AllowEmail = currentSettings.EmailSettingsFlags.HasFlag(NotificationSettingFlag.Like),
                AllowPush = currentSettings.MobileSettingsFlags.HasFlag(NotificationSettingFlag.Like)
            };
            
            yield return new NotificationSettingDetailsItemViewModel
            {
                NotificationSettingFlag = NotificationSettingFlag.Comment,
                Title = Strings.GetNotificationsOnCommentsRepliesMentionsOrCommentLikes,
                AllowEmail = currentSettings.EmailSettingsFlags.HasFlag(NotificationSettingFlag.Comment),
                AllowPush = currentSettings.MobileSettingsFlags.HasFlag(NotificationSettingFlag.Comment)
            };
        }

        /// <summary>
        /// Anglers come first, then bodies of water. Each flag is checked separately in both sets,
        /// so email can be on while push is off for the same flag.
        /// </summary>
        IEnumerable<NotificationSettingDetailsItemViewModel> BuildPostsItems(NotificationSettingsModel currentSettings)
        {
            yield return new NotificationSettingDetailsItemViewModel
            {
                NotificationSettingFlag = NotificationSettingFlag.AnglerPost,
                Title = Strings.GetNotificationsOnPostsFromAnglersYouFollow,
                AllowEmail = currentSettings.EmailSettingsFlags.HasFlag(NotificationSettingFlag.AnglerPost),
                AllowPush = currentSettings.MobileSettingsFlags.HasFlag(NotificationSettingFlag.AnglerPost)
            };
            
            yield return new NotificationSettingDetailsItemViewModel
            {
                NotificationSettingFlag = NotificationSettingFlag.BodyOfWaterPost,
                Title = Strings.GetNotificationsOnPostsFromBodiesOfWaterYouFollow,
                AllowEmail = currentSettings.EmailSettingsFlags.HasFlag(NotificationSettingFlag.BodyOfWaterPost),
                AllowPush = currentSettings.MobileSettingsFlags.HasFlag(NotificationSettingFlag.BodyOfWaterPost)
            };
        }
        
        /// <summary>
        /// This builder uses the community flag enum, not NotificationSettingFlag, so flag values
        /// from the two enums are not interchangeable.
        /// </summary>
        IEnumerable<NotificationSettingDetailsCommunityItemViewModel> BuildGroupItems(
            NotificationSettingsCommunityModel currentCommunitySettings, 
            bool canChangeReceiveNotificationsOnRequestsToJoin)
        {
            yield return new NotificationSettingDetailsCommunityItemViewModel
            {
                NotificationSettingFlag = NotificationSettingsCommunityModelFlag.Post,
                Title = Strings.GetNotificationsOnNewPosts,
                AllowEmail = currentCommunitySettings.EmailSettingsFlags.HasFlag(NotificationSettingsCommunityModelFlag.Post),
                AllowPush = currentCommunitySettings.MobileSettingsFlags.HasFlag(NotificationSettingsCommunityModelFlag.Post)
            };
            
            // The management row appears only when the caller allows the change. Otherwise the
            // group shows just the new-posts row, even if the Admin flag is set in the model.
            if (canChangeReceiveNotificationsOnRequestsToJoin)
            {
                yield return new NotificationSettingDetailsCommunityItemViewModel
                {
                    NotificationSettingFlag = NotificationSettingsCommunityModelFlag.Admin,
                    Title = Strings.GetNotificationsOnGroupManagement,
                    AllowEmail = currentCommunitySettings.EmailSettingsFlags.HasFlag(NotificationSettingsCommunityModelFlag.Admin),
                    AllowPush = currentCommunitySettings.MobileSettingsFlags.HasFlag(NotificationSettingsCommunityModelFlag.Admin)
                };
            }
        }
        
        /// <summary>
        /// A page gets the same new-posts row as a group, with the same title and flag, but never
        /// the management row.
        /// </summary>
        IEnumerable<NotificationSettingDetailsCommunityItemViewModel> BuildPageItems(
            NotificationSettingsCommunityModel currentCommunitySettings)
        {
            yield return new NotificationSettingDetailsCommunityItemViewModel
            {
                NotificationSettingFlag = NotificationSettingsCommunityModelFlag.Post,
                Title = Strings.GetNotificationsOnNewPosts,
                AllowEmail = currentCommunitySettings.EmailSettingsFlags.HasFlag(NotificationSettingsCommunityModelFlag.Post),
                AllowPush = currentCommunitySettings.MobileSettingsFlags.HasFlag(NotificationSettingsCommunityModelFlag.Post)
            };
        }
        
        /// <summary>
        /// The Other section holds a single marketing row.
        /// </summary>
        IEnumerable<NotificationSettingDetailsItemViewModel> BuildOtherItems(NotificationSettingsModel currentSettings)
        {
            yield return new NotificationSettingDetailsItemViewModel
            {
                NotificationSettingFlag = NotificationSettingFlag.Marketing,
                Title = Strings.GetNotificationsAboutProductUpdatesAndSpecialOffers,
                AllowEmail = currentSettings.EmailSettingsFlags.HasFlag(NotificationSettingFlag.Marketing),
                AllowPush = currentSettings.MobileSettingsFlags.HasFlag(NotificationSettingFlag.Marketing)
            };
        }
    }
}

/*
 * Keeps the user's own page list in preferences and publishes a cache-changed message after each
 * change it makes. Update overwrites the stored list only when the count or the set of ids
 * differs, so a reordered list or renamed pages alone cause no write and no message. A main-thread
 * subscription to page messages edits the stored list locally when a page is created, deleted, has
 * its membership changed or has its name or photo updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.FAPages.Utils
{
    public class MyFAPagesCache : IMyFAPagesCache
    {
        private readonly IPreferences _preferences;
        private readonly IFAMvxMessenger _messenger;

        /// <summary>
        /// Subscription token for page messages, kept for the lifetime of the cache.
        /// </summary>
        private readonly MvxSubscriptionToken _pageMessageToken;
        
        public MyFAPagesCache(IPreferences preferences, IFAMvxMessenger messenger)
        {
            _preferences = preferences;
            _messenger = messenger;

            _pageMessageToken = _messenger.SubscribeOnMainThread<FAPageMessage>(OnFAPageMessage);
        }

        public void  Update(IList<FAPageSummary> faPages)
        {
            if (IsCacheStale(faPages))
            {
                _preferences.FAPages = faPages;
                _messenger.Publish(new MyFAPagesCacheChangedMessage(this));
            }
        }
        
        public IList<FAPageSummary> Get()
        {
            return _preferences.FAPages;
        }

        /// <summary>
        /// Counts are compared first, then each side's ids against the other. Stored ids {1, 2}
        /// with incoming {2, 3}: the counts match, but 3 is not stored, so the result is true.
        /// Incoming {2, 1} matches both ways and gives false.
        /// </summary>
        private bool IsCacheStale(IList<FAPageSummary> faPages)
        {
            if (_preferences.FAPages?.Count != faPages?.Count)
            {
                return true;
            }
            
            foreach (var faPage in faPages)
            {
                // Comparing with false means only a non-null stored list with no matching id marks
                // the cache stale.
                if (_preferences.FAPages?.Any(p => p.Id == faPage.Id) == false)
                {
                    return true;
                }
            }
            
            foreach (var faPage in _preferences.FAPages)
            {
                if (faPages?.Any(p => p.Id == faPage.Id) == false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Branch order matters: Created and Deleted are checked first, and the membership check
        /// comes before Updated, so a message that matches the membership case never reaches the
        /// name and photo update.
        /// </summary>
        private void OnFAPageMessage(FAPageMessage message)
        {
            if (message.Action == FAPageMessageAction.Created)
            {
                // A missing stored list starts as an empty one; each branch writes the edited list
                // back through the preferences setter before publishing.
                var currentList = _preferences.FAPages ?? new List<FAPageSummary>();
                currentList.Add(new FAPageSummary
                {
                    Id = message.Page.Id,
                    Name = message.Page.Name,
                    ProfilePhoto = message.Page.ProfilePhoto
                });
                _preferences.FAPages = currentList;
                
                _messenger.Publish(new MyFAPagesCacheChangedMessage(this));
            }
            else if (message.Action == FAPageMessageAction.Deleted)
            {
                var currentList = _preferences.FAPages ?? new List<FAPageSummary>();
                currentList.RemoveSingleOrDefault(p => p.Id == message.Page.Id);
                _preferences.FAPages = currentList;

                _messenger.Publish(new MyFAPagesCacheChangedMessage(this));
            }
            else if (message.UpdateAction == FAPageMessageUpdateAction.ChangedMembershipOrFollow)
            {
                // Membership Member or NonMember removes the page from the list; any other
                // membership state leaves the list unchanged and publishes nothing.
                if (message.Page.Membership is MembershipState.Member or MembershipState.NonMember)
                {
                    var currentList = _preferences.FAPages ?? new List<FAPageSummary>();
                    currentList.RemoveSingleOrDefault(p => p.Id == message.Page.Id);
                    _preferences.FAPages = currentList;
                    
                    _messenger.Publish(new MyFAPagesCacheChangedMessage(this));
                }
            }
            else if (message.Action == FAPageMessageAction.Updated)
            {
                var currentList = _preferences.FAPages ?? new List<FAPageSummary>();

                var faPage = currentList.SingleOrDefault(p => p.Id == message.Page.Id);
                if (faPage == null)
                {
                    // Pages not in the list are ignored, so an update never adds an entry.
                    return;
                }
                
                // Photos are compared by media URI, with null-safe access, so two missing photos
                // count as equal and only a real change writes and publishes.
                if (faPage.Name != message.Page.Name || faPage.ProfilePhoto?.MediaUri != message.Page.ProfilePhoto?.MediaUri)
                {
                    faPage.Name = message.Page.Name;
                    faPage.ProfilePhoto = message.Page.ProfilePhoto;
                    _preferences.FAPages = currentList;
                    _messenger.Publish(new MyFAPagesCacheChangedMessage(this));
                }
            }
        }
    }
}

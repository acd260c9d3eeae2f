/*
 * Filters a page of feed models down to the entries this code accepts by their type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Feed;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedHelper : IFeedHelper
    {
        public IReadOnlyList<FeedItem> FilterUnknownItems(IList<FeedItem> modelPage)
        {
            // Keeps a model only if its Type is a defined EntityType value and, for
            // Recommendations, only if its EntityType is User, Group or Page. The result is a new
            // list, and an empty page gives an empty list. For example, a Recommendations model
            // with EntityType Group is kept.
            return modelPage.Where(model =>
                    Enum.IsDefined(typeof(EntityType), model.Type)
                    && (model.Type != EntityType.Recommendations
                        || model.EntityType == EntityType.User
                        || model.EntityType == EntityType.Group
                        || model.EntityType == EntityType.Page))
                .ToList();
        }
    }
}

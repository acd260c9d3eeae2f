/*
 * Loads one page of activities from the activities service and turns each raw summary into its
 * concrete subtype through the factory, passing the service's pagination token and last activity
 * id back unchanged. A null or empty token marks the first page, which also asks the feeds home
 * view model, when one exists, to refresh its activity count. Items the factory cannot build are
 * logged and left out, so a page can hold fewer entries than the service returned.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Activity;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Home.Activity.Items;
using RenvaRex.Core.ViewModels.Home.Feed;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils
{
    public class ActivitiesDataLoader : IActivitiesDataLoader
    {
        private readonly ILog _log;
        private readonly IActivitiesService _activitiesService;
        private readonly IConcreteActivityFactory _concreteActivityFactory;

        /// <summary>
        /// Number of activities asked of the service for each page.
        /// </summary>
        public const int PAGE_SIZE = 20;

        public ActivitiesDataLoader(
            ILog log,
            IActivitiesService activitiesService,
            IConcreteActivityFactory concreteActivityFactory)
        {            
            _log = log;
            _activitiesService = activitiesService;
            _concreteActivityFactory = concreteActivityFactory;
        }

        public async Task<(IList<ActivitySummaryModel> Activities, string NewPaginationToken, string LastActivityId)> GetActivitites(string paginationToken, CancellationToken cancellationToken)
        {
            var (activities, newPaginationToken, lastActivityId) = await _activitiesService.GetActivitites(PAGE_SIZE, paginationToken, cancellationToken);

            // Cancellation noticed after the request returns yields an all-null tuple, so callers
            // must check it before using the list.
            if (cancellationToken.IsCancellationRequested)
            {
                return (null, null, null);
            }

            if (string.IsNullOrEmpty(paginationToken))
            {                
                if (FeedsHomeViewModel.Instance != null)
                {
                    await FeedsHomeViewModel.Instance.RefreshActivityCount();
                }
            }

            var concreteActivities = new List<ActivitySummaryModel>();
            foreach (var activity in activities)
            {
                // A failure for one item, such as a missing or malformed metadata value, is logged
                // and skips only that item instead of failing the whole page.
                try
                {
                    var concreteActivity = _concreteActivityFactory.CreateConcreteActivity(activity);
                    concreteActivities.Add(concreteActivity);
                }
                catch (Exception ex)
                {
                    _log.Exception(ex);
                }
            }

            return (concreteActivities, newPaginationToken, lastActivityId);
        }
    }
}

namespace RenvaRex.Core.ViewModels
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Imaging;
    using RenvaRex.Core.Models.Reviews;

    /// <summary>
    /// The correctly spelled name of PagedEnityDetailsParameters, which it only extends, so either
    /// can be used as the parameters of a PagedEntityDetailViewModel.
    /// </summary>
    public class PagedEntityDetailsParameters : PagedEnityDetailsParameters
    {
        public PagedEntityDetailsParameters() { }

        public PagedEntityDetailsParameters(
            string entityId,
            string entityName,
            EntityType entityType,
            Media photo = null,
            ReviewSummary reviewSummary = null)
            : base(entityId, entityName, entityType, photo, reviewSummary)
        {
        }
    }
}

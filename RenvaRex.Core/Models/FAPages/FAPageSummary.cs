using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.FAPages
{
    /// <summary>
    /// The few page fields kept in preferences for the user's own pages.
    /// </summary>
    public class FAPageSummary
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Media ProfilePhoto { get; set; }
    }
}

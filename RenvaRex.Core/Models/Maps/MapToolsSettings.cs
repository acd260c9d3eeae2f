using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.Models.Maps
{
    /// <summary>
    /// Which map tools and overlays a map mode shows, and its chosen quick actions.
    /// </summary>
    public class MapToolsSettings
    {
        public bool ShowCompass { get; set; }
        public bool ShowCurrentCoordinates { get; set; }
        public bool ShowZoom { get; set; }
        public bool ShowLabels { get; set; }
        public bool ShowDiscovery { get; set; }
        public bool ShowIntelButton { get; set; }
        public List<MapQuickMenuOption> QuickActions { get; set; } = new List<MapQuickMenuOption>();

        /// <summary>
        /// The chosen quick actions the user can use, in their chosen order.
        /// </summary>
        public IEnumerable<MapQuickMenuOption> AvailableQuickActions
            => QuickActions?.Where(c => c.IsAvailableToUser()) ?? Enumerable.Empty<MapQuickMenuOption>();
    }
}

using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Brands
{
    /// <summary>
    /// A brand as found by the brand search, flagged when the entity already lists it.
    /// </summary>
    public class BrandSearchItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Media Photo { get; set; }
        public bool IsAdded { get; set; }
    }
}

using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.FAPages
{
    /// <summary>
    /// A business page as listed by the page search.
    /// </summary>
    public class FAPageSearchModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Media ProfilePhoto { get; set; }
        public List<string> Tags { get; set; }
    }
}

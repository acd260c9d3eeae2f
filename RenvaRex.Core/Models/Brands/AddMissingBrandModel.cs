namespace RenvaRex.Core.Models.Brands
{
    /// <summary>
    /// A user's report of a brand missing from the catalog.
    /// </summary>
    public class AddMissingBrandModel
    {
        public string Name { get; set; }
        public string Website { get; set; }
        public string UserId { get; set; }

        public static AddMissingBrandModel Create(string name, string website, string userId)
        {
            return new AddMissingBrandModel
            {
                Name = name,
                Website = website,
                UserId = userId
            };
        }
    }
}

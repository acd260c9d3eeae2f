/*
 * Holds a named tackle setup, whose names are limited to 25 characters, and its product summaries.
 * It can produce a creation form that carries only the product ids, or a copy of itself.
 */
namespace RenvaRex.Core.Models.TackleGear
{
    public class TackleGearSetup : BaseModel
    {
        public const int MAX_NAME_LENGTH = 25;

        public string Id { get; set; }
        public string Name { get; set; }
        public List<UserTackleBoxSummaryModel> Products { get; set; } = new List<UserTackleBoxSummaryModel>();

        /// <summary>
        /// Reduces each product to its Id. Products must be non-null here.
        /// </summary>
        public TackleGearSetupForCreation ToTackleGearSetupForCreation()
        {
            return new TackleGearSetupForCreation
            {
                Id = this.Id,
                Name = this.Name,
                Products = this.Products.Select(p => p.Id).ToList()
            };
        }

        /// <summary>
        /// Copies the list but shares the product objects, so edits to an item show in both setups.
        /// </summary>
        internal TackleGearSetup Clone()
        {
            return new TackleGearSetup
            {
                Id = Id,
                Name = Name,
                Products = Products?.ToList(),
            };
        }
    }
}

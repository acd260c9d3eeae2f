namespace RenvaRex.Core.Models.Common
{
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// A store that sells a product, with its price there (0 when unknown).
    /// </summary>
    public class Seller
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public double Price { get; set; }

        public Media Photo { get; set; }
    }
}

/*
 * Accumulates pages of brand search results in memory, keeping every loaded item for lookup by id
 * and the most recently added page separately.
 */
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Brands.Utils
{
    public class BrandsDataManager : IBrandsDataManager
    {
        private IList<BrandSearchItem> _brandsList;

        private IList<BrandSearchItem> _lastPage;
        public IEnumerable<BrandSearchItem> LastPage => _lastPage;

        public BrandsDataManager()
        {
            Clear();
        }

        public void Clear()
        {
            _brandsList = new List<BrandSearchItem>();
            _lastPage = new List<BrandSearchItem>();
        }

        public BrandSearchItem GetById(string id)
        {
            // Returns the first loaded item with that id, or null when none matches.
            return _brandsList.FirstOrDefault(c => c.Id == id);
        }

        public bool HasNoData()
        {
            return !(_brandsList?.Any() == true);
        }

        public void AddPage(IList<BrandSearchItem> brandsList)
        {
            _lastPage = brandsList;
            // The page list is kept as given for LastPage, while its items are also appended to
            // the full list.
            _brandsList.AddRange(brandsList);
        }
    }
}

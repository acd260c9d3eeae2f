/*
 * Holds pages of brand search items: adds pages, finds items by id, exposes the last page, reports
 * having no data, and clears.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Brands;

namespace RenvaRex.Core.ViewModels.Brands.Utils;

public interface IBrandsDataManager
{
    IEnumerable<BrandSearchItem> LastPage { get; }
    bool HasNoData();
    BrandSearchItem GetById(string id);
    void AddPage(IList<BrandSearchItem> brandsList);
    void Clear();
}

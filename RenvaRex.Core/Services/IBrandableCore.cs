/*
 * Exposes read-only brand settings: app name forms, store, review and update URLs, a brand id,
 * legacy credentials and logo asset names, plus EraseLegacyData, which reports its outcome as a
 * bool.
 */
namespace RenvaRex.Core.Services;

public interface IBrandableCore
{
    string AppName { get; }
    string AppNamePossessive { get; }

    bool IsDefaultBrand { get; }
    string StoreUrl { get; }
    string StoreAppReviewUrl { get; }
    string UpdateUrl { get; }
    string BrandId { get; }
    string LegacyUsername { get; }
    string LegacyPassword { get; }
    string LegacyEmailAddress { get; }
    string LogoNoTextAssetName { get; }
    string LogoWithTextAssetName { get; }
    string LogoHeaderAssetName { get; }
    string TextLogoAssetName { get; }

    bool EraseLegacyData();
}

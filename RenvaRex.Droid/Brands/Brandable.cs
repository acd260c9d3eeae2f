using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Brands
{
    /// <summary>
    /// The identity of this build: the default RenvaRex brand, its name from the app's resources and
    /// its store page and the app's theme for the sign-in and about screens. The build holds no
    /// legacy data, so there is nothing to erase.
    /// </summary>
    public class Brandable : IBrandable
    {
        private const string StorePage = "https://play.google.com/store/apps/details?id=";

        public string AppName => Android.App.Application.Context.GetString(Resource.String.app_name);
        public string AppNamePossessive => AppName + "'s";
        public bool IsDefaultBrand => true;
        public string StoreUrl => StorePage + Android.App.Application.Context.PackageName;
        public string StoreAppReviewUrl => StoreUrl + "&showAllReviews=true";
        public string UpdateUrl => StoreUrl;
        public string BrandId => "renvarex";
        public string LegacyUsername => null;
        public string LegacyPassword => null;
        public string LegacyEmailAddress => null;
        public string LogoNoTextAssetName => "logo_no_text";
        public string LogoWithTextAssetName => "logo_with_text";
        public string LogoHeaderAssetName => "logo_header";
        public string TextLogoAssetName => "text_logo";

        public int LoginProcessTheme => Resource.Style.MyTheme;
        public int AboutTheme => Resource.Style.MyTheme;

        public bool EraseLegacyData() => false;
    }
}

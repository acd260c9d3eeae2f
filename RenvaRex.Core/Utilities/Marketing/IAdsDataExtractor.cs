/*
 * Reads single fields out of an Ad: id, identity, title, description, call-to-action text, URL and
 * type, and the comment and like switches. It also reads the main media, whether to use an
 * external browser, and the size from GetMainGoogleMediaSize.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdsDataExtractor
    {
        string GetId(Ad ad);
        FAEntity GetIdentity(Ad ad);
        string GetTitle(Ad ad);
        string GetDescription(Ad ad);
        string GetCTAText(Ad ad);
        bool GetDisallowComments(Ad ad);
        bool GetDisallowLikes(Ad ad);
        string GetCTAUrl(Ad ad);
        UrlType GetCTAType(Ad ad);
        Media GetMainFAMedia(Ad ad);
        bool GetUseExternalBrowser(Ad ad);
        MediaSize GetMainGoogleMediaSize(Ad ad);
    }   
}

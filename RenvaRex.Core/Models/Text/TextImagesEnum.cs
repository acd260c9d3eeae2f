/*
 * Names the badge images for text. The ambassador kinds use 1 to 5, and their VIP variants use
 * 10001 to 10004.
 */
namespace RenvaRex.Core.Models.Text;

public enum TextImagesEnum
{
    None = 0,
    Ambassador = 1,
    VIP = 2,
    AmbassadorContributor = 3,
    AmbassadorEvangelist = 4,
    AmbassadorPro = 5,

    AmbassadorVIP = 10001,
    AmbassadorContributorVIP = 10002,
    AmbassadorEvangelistVIP = 10003,
    AmbassadorProVIP = 10004,
}

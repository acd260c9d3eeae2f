/*
 * Identifies the rows of a contact screen: a header, contact channels, a social link and four
 * mailing address parts.
 */
namespace RenvaRex.Core.Models.Help;

public enum ContactUsItemId
{
    Header,
    Email,
    AdvertisingInquiry,
    AbuseReports,
    SupportInquiry,
    Website,
    ConnectWithUs,
    MailingAddressEnterpriseName,
    MailingAddressAddress,
    MailingAddressOfficeNumber,
    MailingAddressCity,
}

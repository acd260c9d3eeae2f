/*
 * Identifies the rows of a help menu, from the header down to the policy links.
 */
namespace RenvaRex.Core.Models.Help;

public enum HelpItemId
{
    Header,
    About,
    QuickTipVideoTutorials,
    ContactUs,
    Feedback,
    DeleteMyAccount,
    VisitAppStore,
    TermsAndConditions,
    PrivacyPolicy,
    CopyrightPolicy,
}

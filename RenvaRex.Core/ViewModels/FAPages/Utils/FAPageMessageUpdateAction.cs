/*
 * Kinds of page update: changed content, a membership or follow change, or an added admin.
 */
namespace RenvaRex.Core.ViewModels.FAPages.Utils;

public enum FAPageMessageUpdateAction
{
    ChangedContent,
    ChangedMembershipOrFollow,
    AddedAdmin
}

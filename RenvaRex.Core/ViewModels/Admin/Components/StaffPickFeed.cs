/*
 * Staff pick feed scope, global or local, with explicit values 1 and 2.
 */
namespace RenvaRex.Core.ViewModels.Admin.Components;

public enum StaffPickFeed
{
    Global = 1,
    Local = 2
}

using System.ComponentModel.DataAnnotations;

namespace RenvaRex.Core.ViewModels.Admin.Components;

/// <summary>
/// Suspension lengths offered to admins; the value is the number of days sent to the server.
/// </summary>
public enum SuspendDuration
{
    [Display(Name = nameof(OneDay))]
    OneDay = 1,

    [Display(Name = nameof(ThreeDays))]
    ThreeDays = 3,

    [Display(Name = nameof(OneWeek))]
    OneWeek = 7,

    [Display(Name = nameof(OneMonth))]
    OneMonth = 30,
}

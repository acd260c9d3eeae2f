using System;

namespace RenvaRex.Core.Services.Forecast;

/// <summary>
/// Starts at today; one instance is shared so every forecast screen shows the same date.
/// </summary>
public class SelectedDateService : ISelectedDateService
{
    public DateTime SelectedDate { get; set; } = DateTime.Today;
}

/*
 * Exposes one read-write DateTime, SelectedDate, and declares no change notification.
 */
using System;

namespace RenvaRex.Core.Services.Forecast;

public interface ISelectedDateService
{
    DateTime SelectedDate { get; set; }
}

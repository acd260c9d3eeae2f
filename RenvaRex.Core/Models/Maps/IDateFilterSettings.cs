/*
 * Holds settable date filter settings: optional day bounds, an optional DaysAgo count, and year
 * and month lists kept as strings.
 */
using System;
using System.Collections.Generic;

namespace RenvaRex.Core.Models.Maps;

public interface IDateFilterSettings
{
    DateTime? DayTo {get; set; }
    DateTime? DayFrom {get; set; }
    int? DaysAgo { get; set; }
    IList<string> Years { get; set; }
    IList<string> Months { get; set; }
}

/*
 * Keeps a set of distinct calendar dates that can be replaced whole. Reset empties it and reports
 * whether anything was cleared.
 */
using System;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Binding Only")]
public class FeedVipUnlockedSettings
{
    public bool Reset()
    {
        if (Days.Count == 0)
        {
            return false;
        }
        
        Days = new HashSet<DateTime>();
        return true;
    }

    public int DaysCount => Days.Count;

    /// <summary>
    /// Add returns false if today is already present, so callers only need to save on a new day.
    /// </summary>
    public bool RegisterToday() => Days.Add(DateTime.Today.Date);

    public HashSet<DateTime> Days { get; set; } = new();
}

/*
 * Holds the identifying fields, feed position, entity types, owner name and title shared by test
 * feed item summaries.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels.FAList;
using System;

namespace RenvaRex.UI.Tests.Core.Models;

public class UITestFeedItemSummaryBase
{
    public string Id { get; set; }
    public int Position { get; set; }
    public EntityType Type { get; set; }
    public EntityType Owner { get; set; }
    public string OwnerName { get; set; }
    public string Title { get; set; }
}

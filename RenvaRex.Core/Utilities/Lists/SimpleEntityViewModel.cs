using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Lists;

/// <summary>
/// A simple list row: photo, title, subtitle and an optional action button.
/// </summary>
public class SimpleEntityViewModel
{
    public string Id { get; set; }

    public string Title { get; set; }

    public string Subtitle { get; set; }

    public Media Photo { get; set; }

    public SimpleEntityViewModelAction Action { get; set; }
}

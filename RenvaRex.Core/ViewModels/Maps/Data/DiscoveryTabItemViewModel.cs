namespace RenvaRex.Core.ViewModels.Maps.Data;

/// <summary>
/// One tab of the map discovery sheet.
/// </summary>
public class DiscoveryTabItemViewModel
{
    public string Title { get; set; }
    public bool IsEnabled { get; set; }
    public bool HasData { get; set; }
    public bool IsSelected { get; set; }
}

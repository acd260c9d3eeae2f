/*
 * Holds a label and value pair of display strings, with no logic.
 */
namespace RenvaRex.Core.ViewModels.BodyofWater;

public class Bubble
{
    public string Label { get; set; }
    public string Value { get; set; }
}

using System.Collections.Generic;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Registration;

/// <summary>
/// An option step: the options to pick from, the ids already chosen and how many may be chosen.
/// </summary>
public class OptionSelectionStepGet : OnboardingStepGet
{
    public List<Item> Items { get; set; } = new List<Item>();
    public List<string> Selection { get; set; }
    public int MinSelection { get; set; }
    public int MaxSelection { get; set; }

    public class Item
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public Media Image { get; set; }
    }
}

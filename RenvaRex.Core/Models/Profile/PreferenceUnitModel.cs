namespace RenvaRex.Core.Models.Profile;

/// <summary>
/// What a preference picker shows: its title, the options, whether several may be chosen and
/// whether the check box sits on the right.
/// </summary>
public class PreferenceUnitModel
{
    public string FormTitle { get; set; }
    public List<PreferenceOption> OptionsList { get; set; }
    public bool AllowMultipleSelections { get; set; }
    public bool UseStyleRightCheckbox { get; set; }
}

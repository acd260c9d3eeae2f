/*
 * Carries a setup's id, name and product ids, in the shape produced by
 * TackleGearSetup.ToTackleGearSetupForCreation.
 */
namespace RenvaRex.Core.Models.TackleGear;

public class TackleGearSetupForCreation
{
    public string Id { get; set; }
    public string Name { get; set; }
    public List<string> Products { get; set; }
}

/*
 * Lists water kinds numbered 1 to 9 with no display keys, so the default 0 matches none.
 */
namespace RenvaRex.Core.Enums
{
    public enum WaterType
    {
        Other = 1,
        LakePond = 2,
        StreamRiver = 3,
        Reservoir = 4,
        Estuary = 5,
        SwampMarsh = 6,
        Canal = 7,
        Ocean = 8,
        Bay = 9
    }
}

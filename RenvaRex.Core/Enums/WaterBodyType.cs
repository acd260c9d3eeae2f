/*
 * Lists kinds of water body, each with an EnumDisplay key for its text. Values are explicit and
 * run from 1 to 8, so default(WaterBodyType) is 0 and names no kind, and reordering the lines
 * leaves stored values unchanged.
 */
using RenvaRex.Core.Attributes;
using System.Net.NetworkInformation;

namespace RenvaRex.Core.Enums
{
	public enum WaterBodyType
	{
        [EnumDisplay(Display = "Water_Body_Type_Stream")]
        Stream = 1,

        [EnumDisplay(Display = "Water_Body_Type_River")]
        River = 2,

        [EnumDisplay(Display = "Water_Body_Type_Ocean")]
        Ocean = 3,

        [EnumDisplay(Display = "Water_Body_Type_Lake")]
        Lake = 4,

        [EnumDisplay(Display = "Water_Body_Type_Pond")]
        Pond = 5,

        [EnumDisplay(Display = "Water_Body_Type_Dam")]
        Dam = 6,

        [EnumDisplay(Display = "Water_Body_Type_Reservoir")]
        Reservoir = 7,

        [EnumDisplay(Display = "Water_Body_Type_Lagoon")]
        Lagoon = 8,
    }
}

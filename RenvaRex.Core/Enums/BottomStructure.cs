/*
 * Bottom structure kinds numbered 1 to 15 explicitly; each EnumDisplay string is BottomStructure_
 * plus the member name, except for the last member.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum BottomStructure
    {
        [EnumDisplay(Display = "BottomStructure_Channel")]
        Channel =1,

        [EnumDisplay(Display = "BottomStructure_Cave")]
        Cave = 2,

        [EnumDisplay(Display = "BottomStructure_Hump")]
        Hump =3,

        [EnumDisplay(Display = "BottomStructure_Hole")]
        Hole =4,

        [EnumDisplay(Display = "BottomStructure_Ridge")]
        Ridge =5,

        [EnumDisplay(Display = "BottomStructure_Flats")]
        Flats =6,

        [EnumDisplay(Display = "BottomStructure_SlopingBank")]
        SlopingBank = 7,

        [EnumDisplay(Display = "BottomStructure_Wall")]
        Wall =8,

        [EnumDisplay(Display = "BottomStructure_Shipwreck")]
        Shipwreck =9,

        [EnumDisplay(Display = "BottomStructure_Reef")]
        Reef = 10,

        [EnumDisplay(Display = "BottomStructure_ReePatch")]
        ReePatch =11,

        [EnumDisplay(Display = "BottomStructure_Rockpille")]
        Rockpille=12,

        [EnumDisplay(Display = "BottomStructure_Stump")]
        Stump =13,

        [EnumDisplay(Display = "BottomStructure_FishAttractor")]
        FishAttractor =14,

        /// <summary>
        /// Unknown has the highest value, 15, and its display string is the bare word Unknown,
        /// without the BottomStructure_ prefix the other members use.
        /// </summary>
        [EnumDisplay(Display = "Unknown")]
        Unknown =15
    }


}

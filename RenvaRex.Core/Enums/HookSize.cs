/*
 * Hook sizes numbered 1 to 36 explicitly, each with an EnumDisplay string made of Hook_ and the
 * member name. Values run from Size_16 = 1 down to Size_1 = 16, then from Size_1_0 = 17 up to
 * Size_20_0 = 36, so numeric order is not the order of the number in the name.
 */
using RenvaRex.Core.Attributes;
namespace RenvaRex.Core.Enums
{
    public enum HookSize
    {
        /// <summary>
        /// For plain sizes the value is 17 minus the size: Size_16 is 17 − 16 = 1, and Size_4 is 17
        /// − 4 = 13.
        /// </summary>
        [EnumDisplay(Display = "Hook_Size_16")]
        Size_16 = 1,

        [EnumDisplay(Display = "Hook_Size_15")]
        Size_15 = 2,

        [EnumDisplay(Display = "Hook_Size_14")]
        Size_14 = 3,

        [EnumDisplay(Display = "Hook_Size_13")]
        Size_13 = 4,

        [EnumDisplay(Display = "Hook_Size_12")]
        Size_12 = 5,

        [EnumDisplay(Display = "Hook_Size_11")]
        Size_11 = 6,

        [EnumDisplay(Display = "Hook_Size_10")]
        Size_10 = 7,

        [EnumDisplay(Display = "Hook_Size_9")]
        Size_9 = 8,

        [EnumDisplay(Display = "Hook_Size_8")]
        Size_8 = 9,

        [EnumDisplay(Display = "Hook_Size_7")]
        Size_7 = 10,

        [EnumDisplay(Display = "Hook_Size_6")]
        Size_6 = 11,

        [EnumDisplay(Display = "Hook_Size_5")]
        Size_5 = 12,

        [EnumDisplay(Display = "Hook_Size_4")]
        Size_4 = 13,

        [EnumDisplay(Display = "Hook_Size_3")]
        Size_3 = 14,

        [EnumDisplay(Display = "Hook_Size_2")]
        Size_2 = 15,

        [EnumDisplay(Display = "Hook_Size_1")]
        Size_1 = 16,

        /// <summary>
        /// For the _0 sizes the value is 16 plus the size, continuing straight after Size_1:
        /// Size_1_0 is 16 + 1 = 17, and Size_5_0 is 16 + 5 = 21.
        /// </summary>
        [EnumDisplay(Display = "Hook_Size_1_0")]
        Size_1_0 = 17,

        [EnumDisplay(Display = "Hook_Size_2_0")]
        Size_2_0 = 18,

        [EnumDisplay(Display = "Hook_Size_3_0")]
        Size_3_0 = 19,

        [EnumDisplay(Display = "Hook_Size_4_0")]
        Size_4_0 = 20,

        [EnumDisplay(Display = "Hook_Size_5_0")]
        Size_5_0 = 21,

        [EnumDisplay(Display = "Hook_Size_6_0")]
        Size_6_0 = 22,

        [EnumDisplay(Display = "Hook_Size_7_0")]
        Size_7_0 = 23,

        [EnumDisplay(Display = "Hook_Size_8_0")]
        Size_8_0 = 24,

        [EnumDisplay(Display = "Hook_Size_9_0")]
        Size_9_0 = 25,

        [EnumDisplay(Display = "Hook_Size_10_0")]
        Size_10_0 = 26,

        [EnumDisplay(Display = "Hook_Size_11_0")]
        Size_11_0 = 27,

        [EnumDisplay(Display = "Hook_Size_12_0")]
        Size_12_0 = 28,

        [EnumDisplay(Display = "Hook_Size_13_0")]
        Size_13_0 = 29,

        [EnumDisplay(Display = "Hook_Size_14_0")]
        Size_14_0 = 30,

        [EnumDisplay(Display = "Hook_Size_15_0")]
        Size_15_0 = 31,

        [EnumDisplay(Display = "Hook_Size_16_0")]
        Size_16_0 = 32,

        [EnumDisplay(Display = "Hook_Size_17_0")]
        Size_17_0 = 33,

        [EnumDisplay(Display = "Hook_Size_18_0")]
        Size_18_0 = 34,

        [EnumDisplay(Display = "Hook_Size_19_0")]
        Size_19_0 = 35,

        /// <summary>
        /// Size_20_0 holds the top value, 36, so ordering members by number puts every plain size
        /// before every _0 size.
        /// </summary>
        [EnumDisplay(Display = "Hook_Size_20_0")]
        Size_20_0 = 36
    }
}

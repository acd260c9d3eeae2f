namespace RenvaRex.Core.Models.FishSpecies
{
    using System.ComponentModel;

    /// <summary>
    /// The numeric order is not the order of severity; for example, VU is 7 and comes after EX.
    /// </summary>
    public enum IUCNStatus
    {
        /// <summary>
        /// Description holds the full name of each status.
        /// </summary>
        [Description("LeastConcern")]
        LC = 1, //  Least concern

        [Description("NearThreatened")]
        NT = 2, // Near threatened

        [Description("Endangered")]
        EN = 3, // Endangered

        [Description("CriticallyEndangered")]
        CR = 4, // Critically endangered

        [Description("ExtinctInTheWild")]
        EW = 5, // Extinct in the wild

        [Description("Extinct")]
        EX = 6, // Extinct

        [Description("Vulnerable")]
        VU = 7, // Vulnerable

        [Description("DataDeficient")]
        DD = 8, // Data deficient

        [Description("NotEvaluated")]
        NE = 9, // Not Evaluated

    }
}

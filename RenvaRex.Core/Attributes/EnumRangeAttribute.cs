using System;

namespace RenvaRex.Core.Attributes
{
    /// <summary>
    /// The band of raw values an enum member stands for, and the value used when the member is
    /// picked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumRangeAttribute : Attribute
    {
        public float Default { get; set; }
        public float Min { get; set; }
        public float Max { get; set; }
    }
}

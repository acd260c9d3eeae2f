using System;

namespace RenvaRex.Core.Attributes
{
    /// <summary>
    /// Position of an enum member when its values are listed; members without it count as 0, so
    /// Order = 100 puts a member after the rest.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DisplayItemOrderAttribute : Attribute
    {
        public int Order { get; set; }
    }
}

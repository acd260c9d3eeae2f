using System;

namespace RenvaRex.Core.Attributes
{
    /// <summary>
    /// Set on an enum to list its members sorted by display name rather than by value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class EnumDisplayOrderAttribute : Attribute
    {
        public bool DisplayNameAlphabetical { get; set; }
    }
}

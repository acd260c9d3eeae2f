using System;

namespace RenvaRex.Core.Attributes
{
    /// <summary>
    /// Names the Strings resource key that holds the text shown for an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayAttribute : Attribute
    {
        public string Display { get; set; }
    }
}

/*
 * Tells whether a section is the normal one or its shadow.
 */
namespace RenvaRex.Core.Lists.Collections
{
    public enum SectionUse
    {
        Normal,
        Shadow
    }
}

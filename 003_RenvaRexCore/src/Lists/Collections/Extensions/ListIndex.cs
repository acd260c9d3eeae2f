namespace RenvaRex.Core.Lists.Collections.Extensions
{
    public static class ListIndex
    {
    }
}

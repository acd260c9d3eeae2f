namespace RenvaRex.Core.Lists.Collections.Extensions;

public static partial class ListChangerCore
{
    
}

namespace RenvaRex.Core.Lists.Collections;

public static partial class ListChangerCore
{
}

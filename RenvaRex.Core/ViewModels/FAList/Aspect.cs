/*
 * Image scaling modes with fixed values, where Default is 0 followed by three fill and fit modes.
 */
namespace RenvaRex.Core.ViewModels.FAList;

public enum
    Aspect
    {
        Default = 0,
        Fill = 1,
        AspectFit = 2,
        AspectFill = 3
    }

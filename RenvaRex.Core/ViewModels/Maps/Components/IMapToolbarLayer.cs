/*
 * Reports whether a map toolbar layer is alive and installed.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IMapToolbarLayer
{
    bool IsAliveAndInstalled { get; }
}

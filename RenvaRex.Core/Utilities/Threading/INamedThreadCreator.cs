/*
 * Creates a named action queue, returned as an INamedThread, from a name.
 */
namespace RenvaRex.Core.Utilities.Threading;

public interface INamedThreadCreator
{
    INamedThread Create(string name);
}

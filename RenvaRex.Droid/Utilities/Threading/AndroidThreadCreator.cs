/*
 * Creates each named thread as a new AndroidNamedThread, whose looper thread starts on
 * construction.
 */
using RenvaRex.Core.Utilities.Threading;

namespace RenvaRex.Droid.Utilities.Threading
{
    public class AndroidThreadCreator : INamedThreadCreator
    {
        public INamedThread Create(string name)
        {
            return new AndroidNamedThread(name);
        }
    }
}

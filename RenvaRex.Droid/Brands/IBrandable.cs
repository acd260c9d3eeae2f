/*
 * Extends the core brandable contract with two integer theme values, one for the login process and
 * one for the about screen.
 */
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Brands
{
    public interface IBrandable : IBrandableCore
    {
        int LoginProcessTheme { get; }

        int AboutTheme { get; }
    }
}

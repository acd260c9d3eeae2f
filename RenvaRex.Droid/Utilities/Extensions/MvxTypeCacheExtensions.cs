/*
 * Registers a type in an MvvmCross type cache under its full name, its lower-cased full name and
 * its short name, skipping any name that is null or empty.
 */
using System;
using MvvmCross.IoC;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class MvxTypeCacheExtensions
    {
        #region Public Static Methods

        public static void CacheNames<TView>(this IMvxTypeCache<TView> cache, Type type)
        {
            if (!string.IsNullOrEmpty(type.FullName))
            {
                // Assigning through the indexer overwrites, so a later type with the same name
                // replaces the earlier one.
                cache.FullNameCache[type.FullName] = type;
                cache.LowerCaseFullNameCache[type.FullName.ToLowerInvariant()] = type;
            }

            if (!string.IsNullOrEmpty(type.Name))
            {
                cache.NameCache[type.Name] = type;
            }
        }

        #endregion
    }
}

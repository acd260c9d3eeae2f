using System;
using Android.Content.Res;

namespace RenvaRex.Droid.Utilities.Extensions
{
    /// <summary>
    /// A TypedArray that is recycled when the using block that holds it ends.
    /// </summary>
    public class DisposableTypedArray : IDisposable
    {
        public DisposableTypedArray(TypedArray typedArray)
        {
            TypedArray = typedArray;
        }

        public TypedArray TypedArray { get; }

        public void Dispose()
        {
            TypedArray?.Recycle();
        }
    }
}

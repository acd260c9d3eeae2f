using System.Threading;

namespace RenvaRex.Droid.Utilities
{
    /// <summary>
    /// View ids for views made in code on Android versions without View.GenerateViewId. Ids start
    /// at 1 and stay below 0x00FFFFFF, the range aapt leaves free; after that they start over.
    /// </summary>
    public static class ViewIdGenerator
    {
        private static int _nextGeneratedId = 1;

        public static int GenerateViewId()
        {
            while (true)
            {
                var result = _nextGeneratedId;
                var newValue = result + 1;
                if (newValue > 0x00FFFFFF)
                {
                    newValue = 1;
                }

                if (Interlocked.CompareExchange(ref _nextGeneratedId, newValue, result) == result)
                {
                    return result;
                }
            }
        }
    }
}

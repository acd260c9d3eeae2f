/*
 * Receives video progress as a time, its maximum and a scale.
 */
using Android.Widget;

namespace RenvaRex.Droid.Views.Medias.VideoTrimmer
{
    public interface IOnProgressVideoListener
    {
        void UpdateProgress(int time, int max, float scale);
    }
}

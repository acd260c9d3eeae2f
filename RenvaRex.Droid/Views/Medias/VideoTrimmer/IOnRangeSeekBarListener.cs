/*
 * Callbacks from a RangeSeekBarView for creation and for seek start, movement and stop, each
 * passing an index and a float value.
 */
namespace RenvaRex.Droid.Views.Medias.VideoTrimmer
{
    public interface IOnRangeSeekBarListener
    {
        void OnCreate(RangeSeekBarView rangeSeekBarView, int index, float value);

        void OnSeek(RangeSeekBarView rangeSeekBarView, int index, float value);

        void OnSeekStart(RangeSeekBarView rangeSeekBarView, int index, float value);

        void OnSeekStop(RangeSeekBarView rangeSeekBarView, int index, float value);
    }
}

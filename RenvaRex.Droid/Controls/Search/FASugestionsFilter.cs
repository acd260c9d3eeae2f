/*
 * Sends each typed constraint to SuggestCommand and returns empty results. The suggestions
 * therefore come through the command, not through the filter.
 */
using Android.Widget;
using Java.Lang;
using MvvmCross.Commands;

namespace RenvaRex.Droid.Controls.Search
{
    public class FASugestionsFilter : Filter
    {
        public IMvxCommand<string> SuggestCommand { get; set; }

        protected override FilterResults PerformFiltering(ICharSequence constraint)
        {
            // Android runs PerformFiltering on a worker thread, so this command runs off the UI
            // thread.
            SuggestCommand?.Execute(constraint.ToString());

            return new FilterResults();
        }

        protected override void PublishResults(ICharSequence constraint, FilterResults results) {}
    }
}

using System;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Post.Attributes;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;

namespace RenvaRex.Core.Utilities
{
    /// <summary>
    /// The platform's pickers (date, time, option lists, measured values). Each returns null, or the
    /// current value for SelectEntry, when the user dismisses the picker.
    /// </summary>
    public interface ICommonPickers
    {
        Task<DateTime?> SelectDateAsync(string title, DateTime? selectedDate, DateTime? minDate = null, DateTime? maxDate = null);

        Task<TimeSpan?> SelectTimeAsync(string title, TimeSpan? defaultTime);

        /// <summary>
        /// Lists the values of the enum T and returns the chosen option.
        /// </summary>
        Task<SubViewItemOption> SelectEnum<T>(int? defaultSelection = null, string title = null);

        Task<SubViewItemOption> SelectEnum<T>(float? defaultSelection, string title) where T : struct;

        /// <summary>
        /// Asks for a value of the kind the metadata describes, in the user's units.
        /// </summary>
        Task<T> SelectEntry<T>(IPreferencesModel preferences, string title, T currentValue, PostMetaData metadata);
    }
}

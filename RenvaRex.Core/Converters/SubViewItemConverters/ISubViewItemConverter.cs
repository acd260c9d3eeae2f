using System;
using System.ComponentModel;

namespace RenvaRex.Core.Converters.SubViewItemConverters
{
    /// <summary>
    /// Picker-style converter that splits one model value into several columns (components), each
    /// with its own rows. Component and row indexes are zero-based.
    /// </summary>
    public interface ISubViewItemConverter: INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when the unit system changes, so rows, titles and display text must be fetched
        /// again.
        /// </summary>
        event EventHandler UnitsChanged;
        /// <summary>
        /// Gets the total number of components.
        /// </summary>
        int NumberComponents { get; }

        /// <summary>
        /// Gets the number of rows for the specified component.
        /// </summary>
        /// <param name="compoment">The component for which to retrieve the number of rows.</param>
        /// <returns>The number of rows associated with the specified component.</returns>
        int GetRowsFormComponent(int compoment);

        /// <summary>
        /// Retrieves the display value for a specific row and component.
        /// </summary>
        /// <param name="component">The zero-based index of the component.</param>
        /// <param name="row">The zero-based index of the row within the component.</param>
        /// <returns>A string representing the display value for the specified row and component.</returns>
        string GetDisplayValueForComponentRow(int component, int row);

        /// <summary>
        /// Records the row picked in one component; the model is not updated until SetModelValue is
        /// called.
        /// </summary>
        public void Selected(int component, int row);

        /// <summary>
        /// Row index to preselect in the given component when the picker opens.
        /// </summary>
        int GetDefaultSelected(int component);

        string CurrentSelectionTitle { get; }

        string ValueDisplay { get; }

        /// <summary>
        /// Pushes the current column selections back into the model value.
        /// </summary>
        void SetModelValue();
    }

    /// <summary>
    /// Typed variant that loads its columns from a model value of type T and rebuilds T from them.
    /// </summary>
    public interface ISubViewItemConverter<T> : ISubViewItemConverter
    {
        void SetValue(T value);

        T GetValue();
    }
}

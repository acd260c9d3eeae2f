/*
 * Edits a humidity percentage with a picker whose first column offers whole values from 0 to 100
 * and whose second column shows a fixed percent sign. The working value starts from the item, or
 * at 50 when the item holds no double. It then changes through Selected or SetValue and is written
 * back by SetModelValue.
 */
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using System.ComponentModel;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

public class SubitemHumidityConverter : ISubViewItemConverter<double?>, INotifyPropertyChanged
{
    private SubViewItem _item;
    double _currentHumidityValue;
    /// <summary>
    /// Cached title text; its setter raises PropertyChanged only when the text actually changes.
    /// </summary>
    string _currentSelectionTitle;

    public event EventHandler UnitsChanged;

    public event PropertyChangedEventHandler PropertyChanged;


    public SubitemHumidityConverter(SubViewItem item, IPreferencesModel preferences)
    {

        _item = item;
        double? valueObj = item.GetValue() as double?;
        if (valueObj.HasValue && valueObj.HasValue)
        {
            _currentHumidityValue = valueObj.Value;
        }
        else
        {
            _currentHumidityValue = 50;
        }
        _currentSelectionTitle = $"{_currentHumidityValue}%";
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));
    }

    public int NumberComponents => 2;

    public int GetRowsFormComponent(int compoment)
    {
        switch (compoment)
        {
            case 0:
                // 101 rows so that both 0 and 100 can be picked; the row index is the percentage
                // itself.
                return 101;
            case 1:
                return 1;
            default:
                return 0;

        }
    }

    public string GetDisplayValueForComponentRow(int component, int row)
    {
        switch (component)
        {
            case 0:
                return row.ToString();
            case 1:
                return "%";
            default: return "?";

        }
    }

    public void Selected(int component, int row)
    {
        // Picks in the percent-sign column are ignored.
        if (component == 0)
        {
            _currentHumidityValue = row;
            CurrentSelectionTitle = $"{_currentHumidityValue}%";
        }
    }

    public int GetDefaultSelected(int component)
    {
        if (component == 0)
        {
            // Convert.ToInt32 rounds to the nearest row, sending halves to the even neighbour, so
            // 50.5 selects row 50.
            return Convert.ToInt32(_currentHumidityValue);
        }
        return 0;
    }

    public string CurrentSelectionTitle
    {
        get { return _currentSelectionTitle; }
        set
        {
            if (_currentSelectionTitle != value)
            {
                _currentSelectionTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));
            }
        }
    }

    public string ValueDisplay
    {
        get
        {
            // Only checks that the item holds a double; the text comes from the working value, so
            // it includes picks not yet saved.
            if (_item.GetValue() is double)
            {
                return $"{_currentHumidityValue}%";
            }
            return "-";
        }
    }

    public void SetModelValue()
    {
        try
        {
            // Failures are logged and not rethrown.
            _item.SetValue(_currentHumidityValue);
        }
        catch (Exception e)
        {
            RenvaRexLogger.Instance.Exception(e);
        }
    }

    public void SetValue(double? value)
    {
        if (value.HasValue)
        {
            // Updates the value but not _currentSelectionTitle, so the title keeps its previous
            // text until the next pick.
            _currentHumidityValue = value.Value;
        }
    }

    public double? GetValue()
    {
        return _currentHumidityValue;
    }
}

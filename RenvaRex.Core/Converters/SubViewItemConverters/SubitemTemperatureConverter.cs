/*
 * Drives a temperature picker with a whole-degree column, a half-degree column and a unit column,
 * all backed by one reading kept in Celsius. The constructor takes the reading from the item, or
 * 22 when the item holds no double, and builds the columns in the model's unit. PopulateListValues
 * rebuilds the rows and the selected rows whenever the unit or the reading changes. Selected turns
 * a picked row back into Celsius, and SetModelValue writes the reading back to the item.
 */
using System.ComponentModel;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

public class SubitemTemperatureConverter : ISubViewItemConverter<double?>
{
    TemperatureUnit _currentScale;
    IPreferencesModel _model;
    SubViewItem _item;
    ITemperatureConverter _temperatureConverter;
    /// <summary>
    /// Always held in Celsius, whichever unit the columns show; Fahrenheit rows are converted on
    /// the way in and on the way out.
    /// </summary>
    double _currentCelsuisTemperature;

    public event EventHandler? UnitsChanged;
    public event PropertyChangedEventHandler? PropertyChanged;

    private void PopulateListValues(TemperatureUnit scale)
    {
        _selectedIndices.Clear();

        _currentScale = scale;
        _options.Clear();

        // The bounds are the item's Min and Max read as Celsius, and are converted first when the
        // scale is Fahrenheit.
        var lower = scale == TemperatureUnit.Celsius ? _item.Min.Value : _temperatureConverter.CelsiusToFahrenheit(_item.Min.Value);
        var upper = scale == TemperatureUnit.Celsius ? _item.Max.Value : _temperatureConverter.CelsiusToFahrenheit(_item.Max.Value);

        var celsiusIndexes = 0;
        var celsiusListData = new List<OptionRowData>();
        // Rows step by one from the lower bound and stop before the upper one, so Min 10 and Max
        // 40 give rows 10 to 39 with indexes 0 to 29.
        for (double index = lower; index < upper; index++)
        {
            celsiusListData.Add(new OptionRowData { Index = celsiusIndexes++, Display = index.ToString(), Value = Convert.ToDouble(index) });
        }

        var decimalListData = new List<OptionRowData>();
        decimalListData.Add(new OptionRowData { Display = ".0", Value = 0.0 });
        decimalListData.Add(new OptionRowData { Display = ".5", Value = 0.5 });

        _options.Add(celsiusListData);
        _options.Add(decimalListData);

        // The whole row is the largest value not above the reading rounded down, or row 0 when the
        // reading is below every row. The half column is set when the fractional part is at least
        // 0.5.
        if (_currentScale == TemperatureUnit.Celsius)
        {
            // Worked case with rows starting at 10: a reading of 22.7 picks row index 12 (value
            // 22) and half row 1, since 0.7 is at least 0.5.
            var value = _currentCelsuisTemperature % 1;
            var celsiusOrderedParameters = celsiusListData.OrderByDescending(itm => itm.Value).Where(itm => itm.Value <= Math.Floor(_currentCelsuisTemperature));
            _selectedIndices.Add((celsiusOrderedParameters.FirstOrDefault()?.Index) ?? 0);
            _selectedIndices.Add(value >= 0.5 ? 1 : 0);
        }
        else
        {
            var values = _temperatureConverter.CelsiusToFahrenheit(_currentCelsuisTemperature);
            var value = values % 1;
            var celsiusOrderedParameters = celsiusListData.OrderByDescending(itm => itm.Value).Where(itm => itm.Value <= Math.Floor(values));
            _selectedIndices.Add((celsiusOrderedParameters.FirstOrDefault()?.Index) ?? 0);
            _selectedIndices.Add(value >= 0.5 ? 1 : 0);
        }

        // Raised after the rows are rebuilt, so a listener that reads CurrentSelectionTitle sees
        // the new scale.
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
    }

    public SubitemTemperatureConverter(SubViewItem item, IPreferencesModel model, ITemperatureConverter temperatureConverter)
    {
        _model = model;
        _item = item;
        _temperatureConverter = temperatureConverter;
        // A missing or non-double item value starts the picker at 22 degrees Celsius.
        if (item.GetValue() is double defaultValue)
            _currentCelsuisTemperature = defaultValue;
        else
            _currentCelsuisTemperature = 22;

        // A unit other than these two leaves both lists empty, so only the unit column is shown.
        switch (model.TemperatureUnit.Id)
        {
            case TemperatureUnit.Fahrenheit:
                PopulateListValues(TemperatureUnit.Fahrenheit);
                break;
            case TemperatureUnit.Celsius:
                PopulateListValues(TemperatureUnit.Celsius);
                break;
        }
    }

    public int NumberComponents => _options.Count + 1;

    public int GetRowsFormComponent(int component)
    {
        if (component < _options.Count)
            return _options[component].Count;
        
        return Enum.GetNames(typeof(TemperatureUnit)).Count();
    }

    public string GetDisplayValueForComponentRow(int component, int row)
    {
        if (component < _options.Count)
            return _options[component][row].Display;
        
        // Unit rows are one-based against the enum: row 0 is the unit with value 1, and
        // GetDefaultSelected reverses this mapping.
        return ((TemperatureUnit)(row + 1)).ToTemperatureName();
    }

    private string ResolveDisplay(TemperatureUnit scale, double value)
    {
        return _temperatureConverter.GetString(scale, value);
    }

    public void Selected(int component, int row)
    {
        if (component < _options.Count)
        {
            _selectedIndices[component] = row;
            if (_currentScale == TemperatureUnit.Celsius)
            {
                if (component == 0)
                {
                    // The two columns are added, so whole row 21 with half row .5 stores 21.5.
                    _currentCelsuisTemperature = _options[0][row].Value + _options[1][_selectedIndices[1]].Value;
                }
                else
                {
                    _currentCelsuisTemperature = _options[0][_selectedIndices[0]].Value + _options[1][row].Value;
                }
            }
            else if (component == 0)
            {
                // Fahrenheit picks are summed in Fahrenheit and converted once, which keeps the
                // stored reading in Celsius.
                _currentCelsuisTemperature = _temperatureConverter.FahrenheitToCelsius(_options[0][row].Value + _options[1][_selectedIndices[1]].Value);
            }
            else
            {
                _currentCelsuisTemperature = _temperatureConverter.FahrenheitToCelsius(_options[0][_selectedIndices[0]].Value + _options[1][row].Value);
            }

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
        }
        else
        {
            // Parses the one-based unit number; the rebuild then re-maps the unchanged Celsius
            // reading onto the new scale's rows before UnitsChanged is raised.
            Enum.TryParse((row + 1).ToString(), out TemperatureUnit scale);
            PopulateListValues(scale);

            UnitsChanged?.Invoke(this, null);
        }
    }

    public int GetDefaultSelected(int component)
    {
        if (component < _options.Count())
        {
            return _selectedIndices[component];
        }
        else
        {
            return Convert.ToInt32((TemperatureUnit)((int)_currentScale - 1));
        }
    }

    /// <summary>
    /// Uses the picker's scale and unsaved reading, whereas ValueDisplay uses the model's unit and
    /// the item's saved value.
    /// </summary>
    public string CurrentSelectionTitle => ResolveDisplay(_currentScale, _currentCelsuisTemperature);

    public string ValueDisplay
    {
        get
        {
            if (_item.GetValue() is double value)
            {
                return ResolveDisplay(_model.TemperatureUnit.Id, value);
            }

            return "-";
        }
    }

    /// <summary>
    /// Field initializers run before the constructor body, so both lists exist when the constructor
    /// calls PopulateListValues.
    /// </summary>
    public List<int> _selectedIndices = new();
    public List<List<OptionRowData>> _options = new();

    public void SetModelValue()
    {
        try
        {
            // The item always receives Celsius; an exception from it is logged and swallowed,
            // leaving the picker's reading as it was.
            _item.SetValue(_currentCelsuisTemperature);
        }
        catch (Exception ex)
        {
            RenvaRexLogger.Instance.Exception(ex);
        }
    }
    
    public void SetValue(double? value)
    {
        if (value is not null)
        {
            _currentCelsuisTemperature = value.Value;
            // A null value is ignored; otherwise the rows are rebuilt in the current scale so the
            // selection moves to the new reading.
            PopulateListValues(_currentScale);
        }
    }

    public double? GetValue()
    {
        return _currentCelsuisTemperature;
    }
}

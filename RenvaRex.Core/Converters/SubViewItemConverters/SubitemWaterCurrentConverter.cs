/*
 * Drives a water current picker with one speed column and one unit column, backed by a single
 * reading kept in meters per second. The constructor reads the item, or uses 0 when it holds no
 * double, and builds the column in the model's unit. PopulateListValues builds a fixed grid of
 * rows for the chosen unit and selects the highest row at or below the reading. Selected converts
 * a picked row back to meters per second, and SetModelValue writes the reading to the item.
 */
using System.ComponentModel;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;


namespace RenvaRex.Core.Converters.SubViewItemConverters;

public class SubitemWaterCurrentConverter : ISubViewItemConverter<double?>
{

    IPreferencesModel _model;
    SubViewItem _item;


    WaterCurrentUnit _waterCurrentScale;
    /// <summary>
    /// Held in meters per second for every unit; the other units are converted from it when rows
    /// are chosen and converted back when a row is picked.
    /// </summary>
    double _waterCurrent;

    ISlowSpeedConverter _waterCurrentConverter;

    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler? UnitsChanged;

    /// <summary>
    /// Rebuilds the single speed column; a unit outside the four cases leaves the lists empty, so
    /// only the unit column remains.
    /// </summary>
    private void PopulateListValues(WaterCurrentUnit scale)
    {
        _waterCurrentScale = scale;
        _options.Clear();
        _selectedIndices.Clear();

        switch (scale)
        {
            case WaterCurrentUnit.KilometersPerHour:
                {
                    var index = 0;
                    var data = new List<OptionRowData>();
                    // Half-steps are exact in binary, so this gives 81 rows from 0.0 to 40.0.
                    for (double i = 0; i <= 40; i += 0.5)
                    {
                        data.Add(new OptionRowData { Value = i, Display = string.Format("{0:0.0}", i), Index = index++ });
                    }

                    _options.Add(data);

                    var kmh = _waterCurrentConverter.MeterPerSecondToKPH(_waterCurrent);

                    // Descending index order matches descending value, so the first match is the
                    // highest row at or below the reading rounded to one decimal; a reading above
                    // the grid selects the last row.
                    var orderedParameters = data.OrderByDescending(itm => itm.Index).Where(itm => Convert.ToDecimal(itm.Value) <= Convert.ToDecimal(Math.Round(kmh, 1)));

                    var firstValue = orderedParameters.FirstOrDefault();
                    // Nothing matches only when the rounded reading is below 0, and then row 0 is
                    // used.
                    if(firstValue != null)
                        _selectedIndices.Add(firstValue.Index);
                    else
                        _selectedIndices.Add(0);
                    break;

                }
            case WaterCurrentUnit.Knots:
                {
                    var index = 0;
                    var data = new List<OptionRowData>();
                    // Repeated 0.2 steps carry binary rounding error, so row values are only close
                    // to their one-decimal labels.
                    for (double i = 0; i <= 22; i += 0.2)
                    {
                        data.Add(new OptionRowData { Value = i, Display = string.Format("{0:0.0}", i), Index = index++ });
                    }

                    _options.Add(data);

                    var knots = _waterCurrentConverter.MeterPerSecondToKnot(_waterCurrent);

                    var orderedParameters = data.OrderByDescending(itm => itm.Index).Where(itm => Convert.ToDecimal(itm.Value) <= Convert.ToDecimal(Math.Round(knots, 1)));

                    var firstValue = orderedParameters.FirstOrDefault();
                    if (firstValue != null)
                        _selectedIndices.Add(firstValue.Index);
                    else
                        _selectedIndices.Add(0);

                    break;
                }
            case WaterCurrentUnit.MetersPerSecond:
                {
                    var index = 0;
                    var data = new List<OptionRowData>();
                    for (double i = 0; i <= 11; i += 0.1)
                    {
                        data.Add(new OptionRowData { Value = i, Display = string.Format("{0:0.0}", i), Index = index++ });
                    }

                    _options.Add(data);

                    // No conversion is needed because the reading is already in meters per second.
                    // Convert.ToDecimal keeps at most 15 significant digits, so a drifted row
                    // value such as 0.9999999999999999 from ten 0.1 steps compares as 1 and still
                    // matches a reading of 1.0.
                    var orderedParameters = data.OrderByDescending(itm => itm.Index).Where(itm => Convert.ToDecimal(itm.Value) <= Convert.ToDecimal(Math.Round(_waterCurrent, 1)));

                    var firstValue = orderedParameters.FirstOrDefault();
                    if (firstValue != null)
                        _selectedIndices.Add(firstValue.Index);
                    else
                        _selectedIndices.Add(0);

                    break;
                }
            case WaterCurrentUnit.MPH:
                {
                    var index = 0;
                    var data = new List<OptionRowData>();
                    for (double i = 0; i <= 25; i += 0.2)
                    {
                        data.Add(new OptionRowData { Value = i, Display = string.Format("{0:0.0}", i), Index = index++ });
                    }

                    _options.Add(data);

                    var mph = _waterCurrentConverter.MeterPerSecondToMPH(_waterCurrent);

                    var orderedParameters = data.OrderByDescending(itm => itm.Index).Where(itm => Convert.ToDecimal(itm.Value) <= Convert.ToDecimal(Math.Round(mph, 1)));

                    var firstValue = orderedParameters.FirstOrDefault();
                    if (firstValue != null)
                        _selectedIndices.Add(firstValue.Index);
                    else
                        _selectedIndices.Add(0);

                    break;
                }
        }

        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
    }

    public List<List<OptionRowData>> _options = new();
    public List<int> _selectedIndices = new();

    public SubitemWaterCurrentConverter(SubViewItem item, IPreferencesModel model, ISlowSpeedConverter waterCurrentConverter)
    {
        _model = model;
        _item = item;
        _waterCurrentConverter = waterCurrentConverter;
        var value = item.GetValue();
        // The as-cast gives null for any value that is not a double, and the reading then starts
        // at 0.
        double? parameterValue = value as double?;

        if (parameterValue != null)
        {
            _waterCurrent = parameterValue.Value;
        }
        else
        {
            _waterCurrent = 0f;
        }

        PopulateListValues(model.WaterCurrentUnit.Id);
    }

    /// <summary>
    /// The last column is the unit picker; when no speed rows are built, it is the only column.
    /// </summary>
    public int NumberComponents => _options.Count + 1;

    public int GetRowsFormComponent(int component)
    {
        if (component < _options.Count)
            return _options[component].Count;
        
        return Enum.GetNames(typeof(WaterCurrentUnit)).Count();
    }

    public string GetDisplayValueForComponentRow(int component, int row)
    {
        if (component < _options.Count)
            return _options[component][row].Display;
        
        // Unit rows are one-based against the enum: row 0 shows the unit with value 1, which
        // matches the parse in Selected and GetDefaultSelected.
        return ((WaterCurrentUnit)(row + 1)).ToWaterCurrentName();
    }

    private string ResolveDisplay(WaterCurrentUnit scale, double value)
    {
        return _waterCurrentConverter.GetString(scale, value);
    }

    public string CurrentSelectionTitle
    {
        get
        {
           return ResolveDisplay(_waterCurrentScale, _waterCurrent);
        }
        // Assignments are ignored; the title is always derived from the current scale and reading.
        set
        {
        }
    }

    public string? GetTitleForComponent(int component)
    {
        // Every column gets an empty title.
        return String.Empty;
    }

    public void Selected(int component, int row)
    {
        if (component < _options.Count)
        {
            // Only column 0 holds speeds, so the reading is recomputed from its row; the stored
            // value becomes the picked row converted back to meters per second.
            _selectedIndices[component] = row;

            switch (_waterCurrentScale)
            {
                case WaterCurrentUnit.MPH:
                    {
                        _waterCurrent = _waterCurrentConverter.MPHtoMeterPerSecond(_options[0][_selectedIndices[0]].Value);
                        break;
                    }
                case WaterCurrentUnit.MetersPerSecond:
                    {
                        _waterCurrent = _options[0][_selectedIndices[0]].Value;
                        break;
                    }
                case WaterCurrentUnit.Knots:
                    {
                        _waterCurrent = _waterCurrentConverter.KnottoMeterPerSecond(_options[0][_selectedIndices[0]].Value);
                        break;
                    }
                case WaterCurrentUnit.KilometersPerHour:
                    {
                        _waterCurrent = _waterCurrentConverter.KMPerHourtoMeterPerSecond(_options[0][_selectedIndices[0]].Value);
                        break;
                    }
            }

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
        }
        else
        {
            WaterCurrentUnit scale;
            // The one-based row is parsed as the unit number; the rebuild then re-selects the
            // unchanged meters-per-second reading on the new grid, snapping down to its nearest
            // row, before UnitsChanged tells listeners.
            Enum.TryParse((row + 1).ToString(), out scale);
            PopulateListValues(scale);
 
            UnitsChanged?.Invoke(this, null);
        }
    }

    public int GetDefaultSelected(int component)
    {
        if (component < _options.Count)
        {
            return _selectedIndices[component];
        }
        else
        {
            // Reverses the row-plus-one mapping used for unit rows.
            return Convert.ToInt32((WaterCurrentUnit)((int)_waterCurrentScale - 1));
        }
    }

    public string ValueDisplay
    {
        get
        {
            // Shows the item's saved value in the model's unit, not the picker's unsaved choice.
            if (_item.GetValue() is double value)
            {
                return ResolveDisplay(_model.WaterCurrentUnit.Id, value);
            }

            return "-";
        }
    }


    public void SetModelValue()
    {
        try
        {
            // Any exception from the item is logged and swallowed, leaving the picker's reading
            // unchanged.
            _item.SetValue(_waterCurrent);
        }
        catch (Exception ex)
        {
            RenvaRexLogger.Instance.Exception(ex);
        }
    }

    public void SetValue(double? value)
    {
        // Null is ignored; otherwise the grid is rebuilt in the current scale so the selected row
        // follows the new reading.
        if (value.HasValue)
        {
            _waterCurrent = value.Value;
            PopulateListValues(_waterCurrentScale);
        }
    }
    
    public double? GetValue()
    {
        return _waterCurrent;
    }
}

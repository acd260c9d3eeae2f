/*
 * Lets a picker edit a slow speed held internally in meters per second, the unit the
 * MetersPerSecond case uses without conversion. PopulateListValues builds a single value column
 * for the chosen SpeedUnit, using a fixed step and maximum per unit, and picks the starting row
 * from _slowSpeed. A second column lists the units. Selected either converts the chosen row back
 * to meters per second or switches units and rebuilds the column around the unchanged speed. The
 * SubViewItem changes only through SetModelValue.
 */
using System.ComponentModel;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

public class SubitemSlowSpeedConverter : ISubViewItemConverter<double?>
{
    IPreferencesModel _model;
    SubViewItem _item;
    /// <summary>
    /// Unit the value column was built for. Selected switches on it to convert the chosen row back.
    /// </summary>
    SpeedUnit _slowSpeedScale;
    /// <summary>
    /// Pending speed in meters per second and the value SetModelValue writes back.
    /// </summary>
    double _slowSpeed;
    private ISlowSpeedConverter _speedConverter;
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Holds the value column as its only inner list when a unit case matches. Row positions equal
    /// their Index.
    /// </summary>
    public List<List<OptionRowData>> _options = new();
    public List<int> _selectedIndices = new List<int>();

    /// <summary>
    /// Raised after a unit change, because the value column's rows are replaced.
    /// </summary>
    public event EventHandler UnitsChanged;

    /// <summary>
    /// Converts _slowSpeed into the target unit and lists rows from 0 upward in that unit's step.
    /// It then selects the highest row not above the speed rounded to one decimal. Speeds beyond
    /// the top row select the last row, and row 0 is used when no row qualifies. A unit with no
    /// case leaves both lists empty, so only the unit column remains.
    /// </summary>
    private void PopulateListValues(SpeedUnit scale)
    {
        _slowSpeedScale = scale;
        _options.Clear();
        _selectedIndices.Clear();
        switch (scale)
        {
            case SpeedUnit.FeetPerSecond:
                {
                    var feetPerSecond = _speedConverter.MeterPerSecondToFeetPerSecond(_slowSpeed);

                    int i = 0;
                    List<OptionRowData> data = new List<OptionRowData>();

                    // Steps of 0.5 from 0 to 36 inclusive give 73 rows.
                    for (double d = 0; d <= 36; d = d + 0.5)
                    {
                        // Labels always show one decimal place: 2.5 shows as "2.5" and 3 as "3.0".
                        data.Add(new OptionRowData() { Value = d, Display = string.Format("{0:0.0}", d), Index = i++ });
                    }

                    _options.Add(data);

                    var item = data
                        .OrderByDescending(itm => itm.Index)
                         .Where(itm => Convert.ToDecimal(itm.Value) <= Convert.ToDecimal(Math.Round(feetPerSecond, 1)))
                         .FirstOrDefault();

                    if (item != null)
                    {
                        _selectedIndices.Add(item.Index);
                    }
                    else
                    {
                        _selectedIndices.Add(0);
                    }

                    break;
                }
            case SpeedUnit.KilometersPerHour:
                {
                    var kph = _speedConverter.MeterPerSecondToKPH(_slowSpeed);

                    int i = 0;
                    List<OptionRowData> data = new List<OptionRowData>();

                    for (double d = 0; d <= 40; d = d + 0.5)
                    {
                        data.Add(new OptionRowData() { Value = d, Display = string.Format("{0:0.0}", d), Index = i++ });
                    }

                    _options.Add(data);

                    var item = data
                        .OrderByDescending(itm => itm.Index)
                         .Where(itm => Convert.ToDecimal(itm.Value) <= Convert.ToDecimal(Math.Round(kph, 1)))
                         .FirstOrDefault();

                    if (item != null)
                    {
                        _selectedIndices.Add(item.Index);
                    }
                    else
                    {
                        _selectedIndices.Add(0);
                    }

                    break;
                }
            case SpeedUnit.Knots:
                {
                    var knots = _speedConverter.MeterPerSecondToKnot(_slowSpeed);

                    int i = 0;
                    List<OptionRowData> data = new List<OptionRowData>();

                    // Row values come from repeated addition of 0.2, so they can carry small
                    // binary errors before the decimal comparison below.
                    for (double d = 0; d <= 22; d = d + 0.2)
                    {
                        data.Add(new OptionRowData() { Value = d, Display = string.Format("{0:0.0}", d), Index = i++ });
                    }

                    _options.Add(data);

                    var item = data
                        .OrderByDescending(itm => itm.Index)
                         .Where(itm => Convert.ToDecimal(itm.Value) <= Convert.ToDecimal(Math.Round(knots, 1)))
                         .FirstOrDefault();

                    if (item != null)
                    {
                        _selectedIndices.Add(item.Index);
                    }
                    else
                    {
                        _selectedIndices.Add(0);
                    }

                    break;
                }
            case SpeedUnit.MetersPerSecond:
                {
                    int i = 0;
                    List<OptionRowData> data = new List<OptionRowData>();

                    for (double d = 0; d <= 11; d = d + 0.1)
                    {
                        data.Add(new OptionRowData() { Value = d, Display = string.Format("{0:0.0}", d), Index = i++ });
                    }

                    _options.Add(data);

                    // No conversion is needed here because _slowSpeed is already in meters per
                    // second.
                    var item = data
                        .OrderByDescending(itm => itm.Index)
                         .Where(itm => Convert.ToDecimal(itm.Value) <= Convert.ToDecimal(Math.Round(_slowSpeed, 1)))
                         .FirstOrDefault();

                    if (item != null)
                    {
                        _selectedIndices.Add(item.Index);
                    }
                    else
                    {
                        _selectedIndices.Add(0);
                    }

                    break;
                }
            case SpeedUnit.MilesPerHour:
                {
                    var mph = _speedConverter.MeterPerSecondToMPH(_slowSpeed);

                    int i = 0;
                    List<OptionRowData> data = new List<OptionRowData>();

                    for (double d = 0; d <= 25; d = d + 0.2)
                    {
                        data.Add(new OptionRowData() { Value = d, Display = string.Format("{0:0.0}", d), Index = i++ });
                    }

                    _options.Add(data);

                    var item = data
                        .OrderByDescending(itm => itm.Index)
                         .Where(itm => Convert.ToDecimal(itm.Value) <= Convert.ToDecimal(Math.Round(mph, 1)))
                         .FirstOrDefault();

                    if (item != null)
                    {
                        _selectedIndices.Add(item.Index);
                    }
                    else
                    {
                        _selectedIndices.Add(0);
                    }
                    break;
                }
        }
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
        }
    }

    /// <summary>
    /// Seeds _slowSpeed from the item, leaving 0 when the value is not a double. Then builds the
    /// column for the model's preferred speed unit.
    /// </summary>
    public SubitemSlowSpeedConverter(SubViewItem item, IPreferencesModel model, ISlowSpeedConverter speedConverter)
    {
        _model = model;
        _item = item;
        _speedConverter = speedConverter;
        var oVal = item.GetValue();
        if (oVal is double?)
        {
            double? val = oVal as double?;
            if (val.HasValue)
            {
                _slowSpeed = val.Value;
            }
            else
            {
                _slowSpeed = 0;
            }
        }

        PopulateListValues(model.SpeedUnit.Id);
    }

    /// <summary>
    /// With a matched unit this gives 2 columns: the value column and the unit column.
    /// </summary>
    public int NumberComponents => _options.Count + 1; // One extra for the unit of measure

    /// <summary>
    /// Any index past the value column counts as the unit column, whose row count is the number of
    /// SpeedUnit names.
    /// </summary>
    public int GetRowsFormComponent(int component)
    {
        if (component < _options.Count)
        {
            return _options[component].Count;
        }
        return Enum.GetNames(typeof(SpeedUnit)).Count();
    }

    public string GetDisplayValueForComponentRow(int component, int row)
    {
        if (component < _options.Count)
        {
            return _options[component][row].Display;
        }
        // The unit column maps row r to the SpeedUnit with numeric value r + 1. Selected and
        // GetDefaultSelected use the same offset.
        return ((SpeedUnit)(row + 1)).ToSpeedName();
    }

    private string ResolveDisplay(SpeedUnit scale, double value)
    {
        return _speedConverter.GetString(scale, value);
    }

    public string CurrentSelectionTitle
    {
        get
        {
            return ResolveDisplay(_slowSpeedScale, _slowSpeed);
        }

        set
        {
        }
    }

    /// <summary>
    /// Every column gets an empty title.
    /// </summary>
    public string GetTitleForComponent(int component)
    {
        return string.Empty;
    }

    /// <summary>
    /// Component indices below _options.Count are the value column, and any higher index is the
    /// unit column.
    /// </summary>
    public void Selected(int component, int row)
    {
        if (component < _options.Count)
        {
            // The row is recorded before conversion because each case reads the stored selection
            // rather than the row argument.
            _selectedIndices[component] = row;
            switch(_slowSpeedScale)
            {

                case SpeedUnit.FeetPerSecond:
                    {
                        //Feet Per Second
                        _slowSpeed = _speedConverter.FeetPerSecondToMeterPerSecond(_options[0][_selectedIndices[0]].Value
                            );
                        break;
                    }
                case SpeedUnit.MilesPerHour:
                    {
                        //Miles Per Hour
                        _slowSpeed = _speedConverter.MPHtoMeterPerSecond(_options[0][_selectedIndices[0]].Value
                            );
                        break;
                    }

                // The row value is already in meters per second, so it is stored unchanged.
                case SpeedUnit.MetersPerSecond:
                    {
                        //Meters Per Second
                        _slowSpeed = _options[0][_selectedIndices[0]].Value;
                        break;
                    }
                case SpeedUnit.Knots:
                    {
                        //Knots
                        _slowSpeed = _speedConverter.KnottoMeterPerSecond(
                            _options[0][_selectedIndices[0]].Value);
                        break;
                    }
                case SpeedUnit.KilometersPerHour:
                    {
                        //KPH
                        _slowSpeed = _speedConverter.KMPerHourtoMeterPerSecond(
                            _options[0][_selectedIndices[0]].Value);
                        break;
                    }

            }
            // Only the title changes, so listeners need no layout reload.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));
            }
            return;
        }
        SpeedUnit newType;
        // Parses the numeric text of row + 1 into a unit. The speed is kept, and the column is
        // rebuilt in the new unit's steps.
        Enum.TryParse<SpeedUnit>((row + 1).ToString(), out newType);
        PopulateListValues(newType);
        // Raised after the rebuild, so listeners re-reading rows and GetDefaultSelected see the
        // new column.
        UnitsChanged?.Invoke(this, null);
    }

    public int GetDefaultSelected(int component)
    {
        if (component < _options.Count)
        {
            return _selectedIndices[component];
        }
        // Inverse of the unit column mapping: the unit with value n is row n - 1.
        return Convert.ToInt32(_slowSpeedScale - 1);
    }

    /// <summary>
    /// Shows the item's stored speed in the model's preferred unit, not the pending edit in the
    /// picker's unit. Returns "-" when no double is stored.
    /// </summary>
    public string ValueDisplay
    {
        get
        {
            var oVal = _item.GetValue();
            if (oVal is double?)
            {
                var sVal = oVal as double?;
                if (sVal.HasValue)
                {
                    return ResolveDisplay(_model.SpeedUnit.Id, sVal.Value);
                }
            }
            return "-";
        }
    }

    /// <summary>
    /// Writes the pending speed in meters per second to the item. Exceptions are logged and
    /// swallowed, so callers get no failure signal.
    /// </summary>
    public void SetModelValue()
    {
        try
        {
            _item.SetValue(_slowSpeed);
        }
        catch (Exception e)
        {
            RenvaRexLogger.Instance.Exception(e);
        }
    }

    /// <summary>
    /// A null value is ignored. Otherwise the column is rebuilt in the current unit so its selected
    /// row tracks the new speed.
    /// </summary>
    public void SetValue(double? value)
    {
        if (value.HasValue)
        {
            _slowSpeed = value.Value;
            PopulateListValues(_slowSpeedScale);
        }
    }

    /// <summary>
    /// Returns the pending speed in meters per second, not the item's stored value.
    /// </summary>
    public double? GetValue()
    {
        return _slowSpeed;
    }

}

/*
 * Drives a two-part picker for a depth held internally in meters: one component chooses hundreds,
 * a second the remainder, and a last component the unit. PopulateListValues builds both lists for
 * the chosen unit and splits the current depth across them. Selected adds the two picked values
 * and converts the sum back to meters, or rebuilds everything when the unit changes. Edits stay
 * pending in _depthInMeters until SetModelValue writes them to the SubViewItem, and
 * PropertyChanged and UnitsChanged tell listeners when the title or the row layout changed.
 */
using System.ComponentModel;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

public class SubitemDepthConverter : ISubViewItemConverter<double?>
{
    private IPreferencesModel _preferences;
    private SubViewItem _item;
    /// <summary>
    /// Unit the lists are built in; Selected converts back to meters from it.
    /// </summary>
    private DepthUnit _depthScale;
    /// <summary>
    /// Pending depth in meters, whatever unit is shown; the constructor falls back to 0 when the
    /// item holds no double.
    /// </summary>
    private double _depthInMeters;
    private IDepthConverter _depthConverter;
    /// <summary>
    /// For each handled unit, index 0 is the hundreds list and index 1 the remainder list, and
    /// _selectedIndices holds one row per list in the same order.
    /// </summary>
    public List<List<OptionRowData>> _options = [];
    public List<int> _selectedIndices = [];

    public event EventHandler UnitsChanged;
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Rebuilds the lists and presets for a unit from the current meter value, then raises
    /// PropertyChanged for the title; a unit outside the three cases leaves both lists empty, so
    /// only the unit component remains.
    /// </summary>
    private void PopulateListValues(DepthUnit scale)
    {
        _depthScale = scale;
        _options.Clear();
        _selectedIndices.Clear();
        switch (scale)
        {
            case DepthUnit.Fathom:
                var fathomSection = 0;
                var fathomListFirst = new List<OptionRowData>();
                // Hundreds rows 0 to 39 stand for 0 to 3900 fathoms, and each label shows only the
                // hundreds digit.
                for (double i = 0; i < 40; i++)
                {
                    fathomListFirst.Add(new OptionRowData
                    {
                        Value = i * 100,
                        Display = $"{i:0}",
                        Index = fathomSection++
                    });
                }
                _options.Add(fathomListFirst);
                fathomSection = 0;
                var fathomListSecond = new List<OptionRowData>();
                // Remainder rows from 0.0 to 98.5 in half steps, 198 rows.
                for (double i = 0; i < 99; i += 0.5)
                {
                    fathomListSecond.Add(new OptionRowData
                    {
                        Value = i,
                        Display = $"{i:0.0}",
                        Index = fathomSection++
                    });
                }
                _options.Add(fathomListSecond);

                //convert to fathom
                double fathom = _depthConverter.MetersToFathom(_depthInMeters);
                // Matches the fathom value rounded to one decimal, and the highest hundreds row
                // not above it wins, so a depth beyond 3900 still lands on row 39.
                var selectedFathomHundreds = fathomListFirst.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(fathom, 1)).FirstOrDefault();
                if (selectedFathomHundreds != null)
                {
                    _selectedIndices.Add(selectedFathomHundreds.Index);
                }
                else
                {
                    // Only a negative rounded value matches no row, and the last row is then
                    // preset.
                    _selectedIndices.Add(fathomListFirst.Count() - 1);
                }

                // Example: 123.4 fathoms gives hundreds row 1 and remainder 23.4, so the remainder
                // preset is 23.0 at index 46.
                var selectedifathomSeconds = fathomListSecond.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(fathom, 1) % 100).FirstOrDefault();
                if (selectedifathomSeconds != null)
                {
                    _selectedIndices.Add(selectedifathomSeconds.Index);
                }
                else
                {
                    _selectedIndices.Add(0);
                }


                break;
            case DepthUnit.Feet:
                var feetSectionOne = 0;

                var feetListFirst = new List<OptionRowData>();
                // Feet use 100 hundreds rows for 0 to 9900 and 100 whole-foot remainder rows.
                for (double i = 0; i < 100; i++)
                {
                    feetListFirst.Add(new OptionRowData
                    {
                        Value = i * 100,
                        Display = $"{i:0.}",
                        Index = feetSectionOne++
                    });
                }
                feetSectionOne = 0;

                var feetListSecond = new List<OptionRowData>();
                for (double i = 0; i < 100; i++)
                {
                    feetListSecond.Add(new OptionRowData
                    {
                        Value = i,
                        Display = $"{i:0}",
                        Index = feetSectionOne++
                    });
                }

                _options.Add(feetListFirst);
                _options.Add(feetListSecond);

                double feet = _depthConverter.MetersToFeet(_depthInMeters);
                // Feet are rounded to whole feet first: 1234.6 ft becomes 1235, preset as hundreds
                // row 12 and remainder row 35.
                var selectedFeetHundreds = feetListFirst.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(feet)).FirstOrDefault();

                if (selectedFeetHundreds != null)
                {
                    _selectedIndices.Add(selectedFeetHundreds.Index);
                }
                else
                {
                    _selectedIndices.Add(feetListFirst.Count - 1);
                }

                var selectedFeetSeconds = feetListSecond.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(feet) % 100).FirstOrDefault();
                if (selectedFeetSeconds != null)
                {
                    _selectedIndices.Add(selectedFeetSeconds.Index);
                }
                else
                {
                    _selectedIndices.Add(0);
                }
                break;
            case DepthUnit.Meters:
                /*
                 * Set first selection to the value of 300 meters it should be 3
                 * Set second selection to the value of 300 meters it should be 0
                */
                var meterSection = 0;
                var meterListFirst = new List<OptionRowData>();
                // Hundreds rows 0 to 39 cover 0 to 3900 m; the remainder list below has 200 rows
                // from 0.0 to 99.5 in half steps.
                for (double i = 0; i < 40; i++)
                {
                    meterListFirst.Add(new OptionRowData
                    {
                        Value = i * 100,
                        Display = $"{i:0}",
                        Index = meterSection++
                    });
                }
                meterSection = 0;

                var meterListSecond = new List<OptionRowData>();
                for (double i = 0; i < 100; i += 0.5)
                {
                    meterListSecond.Add(new OptionRowData
                    {
                        Value = i,
                        Display = $"{i:0.0}",
                        Index = meterSection++
                    });
                }

                _options.Add(meterListFirst);
                _options.Add(meterListSecond);

                // Meters are rounded to whole meters before matching, so a stored 250.3 presets 2
                // and 50.0, and half-meter rows are reached only by picking. At 4500 m the
                // hundreds preset stops at 39 while the remainder 4500 % 100 gives row 0.
                var selectedMeterHundreds = meterListFirst.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(_depthInMeters)).FirstOrDefault();
                if (selectedMeterHundreds != null)
                {
                    _selectedIndices.Add(selectedMeterHundreds.Index);
                }
                else
                {
                    _selectedIndices.Add(meterListFirst.Count - 1);
                }

                var selectedMeterSeconds = meterListSecond.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(_depthInMeters) % 100).FirstOrDefault();
                if (selectedMeterSeconds != null)
                {
                    _selectedIndices.Add(selectedMeterSeconds.Index);
                }
                else
                {
                    _selectedIndices.Add(0);
                }
                break;
        }

        // Raised after each rebuild so the title reflects the new unit and split.
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
        }
    }

    /// <summary>
    /// The starting unit comes from the preferences model, and the lists are built here so the
    /// picker has rows before any other call.
    /// </summary>
    public SubitemDepthConverter(SubViewItem item, IPreferencesModel model, IDepthConverter depthConverter)
    {
        _preferences = model;
        _item = item;
        _depthConverter = depthConverter;

        if (item.GetValue() is double value)
        {
            _depthInMeters = value;
        }
        else
        {
            _depthInMeters = 0;
        }
        PopulateListValues(model.DepthUnit.Id);
    }

    /// <summary>
    /// The unit picker is the extra, last component.
    /// </summary>
    public int NumberComponents => _options.Count + 1;

    public int GetRowsFormComponent(int component)
    {
        if (component < _options.Count)
        {
            return _options[component].Count;
        }
        else
        {
            return Enum.GetNames(typeof(DepthUnit)).Count();
        }
    }

    public string GetDisplayValueForComponentRow(int component, int row)
    {
        if (component < _options.Count)
        {
            return _options[component][row].Display;
        }
        else
        {
            // Row r stands for the DepthUnit with numeric value r + 1; Selected and
            // GetDefaultSelected use the same offset.
            return ((DepthUnit)(row + 1)).ToDepthName();
        }
    }

    /// <summary>
    /// Formats a meter value in the given unit: fathom and meters with one decimal, feet with none,
    /// and any other unit as "?".
    /// </summary>
    private string ResolveDisplay(DepthUnit scale, double value)
    {
        switch (scale)
        {
            case DepthUnit.Fathom:
                return string.Format("{0:0.0} {1}", _depthConverter.MetersToFathom(value), DepthUnit.Fathom.ToDepthName());
            case DepthUnit.Feet:
                return string.Format("{0:0.} {1}", _depthConverter.MetersToFeet(value), DepthUnit.Feet.ToDepthName());
            case DepthUnit.Meters:
                return string.Format("{0:0.0} {1}", value, DepthUnit.Meters.ToDepthName());
            default:
                return "?";
        }
    }

    /// <summary>
    /// Unlike ResolveDisplay, this leaves the formatting to the depth converter.
    /// </summary>
    public string DisplayValue(DepthUnit scale, double value)
    {
        return _depthConverter.GetString(scale, value);
    }


    /// <summary>
    /// A value pick stores the row and recomputes meters from the sum of both components; for
    /// example, feet rows 12 and 35 give 1200 + 35 = 1235 ft before conversion. A unit pick
    /// rebuilds the lists from the current meters, so the depth is kept and only its split changes.
    /// </summary>
    public void Selected(int component, int row)
    {
        if (component < _options.Count)
        {
            _selectedIndices[component] = row;
            switch (_depthScale)
            {
                case DepthUnit.Fathom:
                    // Both indices are read even when only one changed, because the depth is the
                    // sum of the two parts.
                    _depthInMeters = _depthConverter.FathomToMeters(_options[0][_selectedIndices[0]].Value + _options[1][_selectedIndices[1]].Value);
                    break;
                case DepthUnit.Feet:
                    _depthInMeters = _depthConverter.FeetToMeters(_options[0][_selectedIndices[0]].Value + _options[1][_selectedIndices[1]].Value);
                    break;
                case DepthUnit.Meters:
                    _depthInMeters = _options[0][_selectedIndices[0]].Value + _options[1][_selectedIndices[1]].Value;
                    break;
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
            }

        }
        else
        {
            // Parsing the numeric string row + 1 yields the unit with that value.
            Enum.TryParse((row + 1).ToString(), out DepthUnit result);
            PopulateListValues(result);
            // Raised after the rebuild because row counts differ between units, such as 40
            // hundreds rows in meters against 100 in feet.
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
            // Inverse of the row + 1 mapping used by the unit component.
            return Convert.ToInt32((DepthUnit)_depthScale - 1);
        }
    }

    public string CurrentSelectionTitle
    {
        get
        {
            // Shows the pending depth in the unit being picked, not the preference unit.
            return ResolveDisplay(_depthScale, _depthInMeters);

        }
    }


    public string ValueDisplay
    {
        get
        {
            // Uses the item's committed value and the preference unit, so picker edits show here
            // only after SetModelValue.
            if (_item.GetValue() is double value)
            {
                return ResolveDisplay(_preferences.DepthUnit.Id, value);
            }
            else return "-";
        }
    }

    public void SetModelValue()
    {
        try {
         // Exceptions from the item are logged and not rethrown.
         _item.SetValue(_depthInMeters);
       }
        catch(Exception ex)
        {
            RenvaRexLogger.Instance.Exception(ex);
        }
    }

    public void SetValue(double? value)
    {
        // Null is ignored; otherwise the lists are rebuilt in the current unit so the presets
        // split the new depth.
        if (value is not null)
        {
            _depthInMeters = (double)value;
            PopulateListValues(_depthScale);
        }
    }

    public double? GetValue()
    {
        // Returns the pending meter value, whether or not it has been committed to the item.
        return _depthInMeters;
    }
}

/*
 * Drives a picker for an air pressure value that is held internally in millibar.
 * PopulateListValues builds one list of rows in the chosen unit and presets the row at or just
 * below the current pressure, and a last extra component lists the units. Selected turns a picked
 * row back into millibar; on the unit component it rebuilds the lists instead. PropertyChanged or
 * UnitsChanged then tells listeners to refresh. The value stays pending until SetModelValue writes
 * it to the SubViewItem, while ValueDisplay shows only what the item already holds.
 */
using System.ComponentModel;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

public class SubitemAirPressureConverter : ISubViewItemConverter<double?>
{
    private IPreferencesModel _preferences;
    private SubViewItem _item;
    private IAirPressureConverter _airPressureConverter;
    /// <summary>
    /// One row list per value component, and _selectedIndices[k] is the chosen row index within
    /// _options[k]; PopulateListValues rebuilds both together, so each handled unit gives one list
    /// and one index.
    /// </summary>
    public List<List<OptionRowData>> _options = [];
    public List<int> _selectedIndices = [];

    /// <summary>
    /// Unit the rows are currently built in; Selected uses it to choose the conversion back to
    /// millibar.
    /// </summary>
    private AirPressureUnit _airPressureScale;
    /// <summary>
    /// Pending pressure in millibar. Every unit list is built from this value, and it stays in
    /// millibar whatever unit is shown.
    /// </summary>
    private double _airPressureMMBar;

    public event EventHandler UnitsChanged;
    public event PropertyChangedEventHandler PropertyChanged;

    void PopulateListValues(AirPressureUnit scale)
    {
        _airPressureScale = scale;
        //0.0000 bar
         _options.Clear();
         _selectedIndices.Clear();
        switch (scale)
        {
            case AirPressureUnit.Bar:
                var secondSectionBar = 0;
                var secondListBar = new List<OptionRowData>();
                // Rows run from 0.98 to about 1.0485 bar in 0.0005 steps, shown with four
                // decimals.
                for (double s = 0.98; s < 1.049; s += 0.0005f)
                {
                    secondListBar.Add(new OptionRowData
                    {
                        Value = s,
                        Display = $"{s:0.0000}",
                        Index = secondSectionBar++
                    });
                }
                _options.Add(secondListBar);
                double bar = _airPressureConverter.MbarToBar(_airPressureMMBar);
                // Takes the highest row whose value does not exceed the pressure rounded to four
                // decimals, so the preset is at or just below the real value; a pressure above the
                // range lands on the last row.
                var selectedBar = secondListBar.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(bar, 4)).FirstOrDefault();
                if (selectedBar != null)
                {
                    _selectedIndices.Add(selectedBar.Index);
                }
                else
                {
                    // Only a pressure below the first row leaves no match, and the first row is
                    // then preset.
                    _selectedIndices.Add(0);
                }

                break;
            // Millibar and hectopascal share one list because the stored value is already in
            // millibar and needs no conversion to build it.
            case AirPressureUnit.Millbar:
            case AirPressureUnit.Hectopascal:
                var secondSectionHpa = 0;
                var secondListHpa= new List<OptionRowData>();
                // 138 rows from 980.0 to 1048.5; steps of 0.5 are exact in binary, so the values
                // carry no drift.
                for (double i = 980; i < 1049; i += 0.5)
                {
                    secondListHpa.Add(new OptionRowData
                    {
                        Value = i,
                        Display = $"{i:0.0}",
                        Index = secondSectionHpa++
                    });
                }
                _options.Add(secondListHpa);
                // With the default 1013.25, rounding to one decimal (half to even) gives 1013.2,
                // and the highest row not above it is 1013.0 at index 66.
                var selectedHpa = secondListHpa.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(_airPressureMMBar, 1)).FirstOrDefault();
                if (selectedHpa != null)
                {
                    _selectedIndices.Add(selectedHpa.Index);
                }
                else
                {
                    _selectedIndices.Add(0);
                }

                break;
            case AirPressureUnit.InchOfHG:
                int secondSectionInch = 0;
                var secondListInch= new List<OptionRowData>();
                // Rows from 29.00 to about 30.98 inHg in 0.02 steps.
                for (double i = 29; i < 31; i += 0.02)
                {
                    secondListInch.Add(new OptionRowData
                    {
                        Value = i,
                        Display = $"{i:0.00}",
                        Index = secondSectionInch++
                    });
                }

                double inchOfHG = _airPressureConverter.MMBarToInchHG(_airPressureMMBar);

                var selectedInch = secondListInch.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(inchOfHG, 2)).FirstOrDefault();
                if (selectedInch != null)
                {
                    _selectedIndices.Add(selectedInch.Index);
                }
                else
                {
                    _selectedIndices.Add(0);
                }
                // Here the list is added after the preset is computed; with a single list the
                // order has no effect.
                _options.Add(secondListInch);
                break;
            case AirPressureUnit.MillimeterOfMercury:
                 var secondSectionMmHg = 0;
                 var secondListMmHg = new List<OptionRowData>();
                // 120 rows from 730.0 to 789.5 mmHg.
                for (double i = 730; i < 790; i += 0.5)
                {
                    secondListMmHg.Add(new OptionRowData
                    {
                        Value = i,
                        Display = $"{i:0.0}",
                        Index = secondSectionMmHg++
                    });

                }

                double mmOfHG = _airPressureConverter.MbarToMMofHG(_airPressureMMBar);
                var selectedMmh = secondListMmHg.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(mmOfHG, 1)).FirstOrDefault();
                if (selectedMmh != null)
                {
                    _selectedIndices.Add(selectedMmh.Index);
                }
                else
                {
                    _selectedIndices.Add(0);
                }
                _options.Add(secondListMmHg);

                break;
            case AirPressureUnit.Pascal:
                 var secondSectionPa= 0;
                 var secondListPa = new List<OptionRowData>();
                // 140 rows from 98000 to 104950 Pa in steps of 50, displayed without decimals.
                for (double i = 98000; i < 104978; i += 50)
                {
                    secondListPa.Add(new OptionRowData
                    {
                        Value = i,
                        Display = $"{i:0.}",
                        Index = secondSectionPa++
                    });
                }

                double pascal = _airPressureConverter.MbarToPascal(_airPressureMMBar);
                // Math.Round with no digit count rounds to a whole pascal before matching.
                var selectedPa = secondListPa.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(pascal)).FirstOrDefault();

                if (selectedPa != null)
                {
                    _selectedIndices.Add(selectedPa.Index);
                }
                else
                {
                    _selectedIndices.Add(0);
                }
                _options.Add(secondListPa);

                break;
        }

        // Raised after every rebuild because the unit or the value behind CurrentSelectionTitle
        // may have changed.
        if(PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
        }
    }

    /// <summary>
    /// When the item holds no double the picker starts at 1013.25 mbar; the starting unit comes
    /// from the preferences.
    /// </summary>
    public SubitemAirPressureConverter(SubViewItem item, IPreferencesModel preference, IAirPressureConverter airPressureConverter)
    {
        _preferences = preference;
        _item = item;
        _airPressureConverter = airPressureConverter;
        if (item.GetValue() is double value)
        {
            _airPressureMMBar = value;
        }
        else
        {
            _airPressureMMBar = 1013.25;
        }
        PopulateListValues(preference.AirPressureUnit.Id);
    }
    
    /// <summary>
    /// The extra, last component is the unit picker.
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
            // The unit component has one row per AirPressureUnit name.
            return Enum.GetNames(typeof(AirPressureUnit)).Count();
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
            // Row r of the unit component stands for the unit whose numeric value is r + 1;
            // Selected and GetDefaultSelected use the same offset.
            return ((AirPressureUnit)(row + 1)).ToAirPressureName();
        }
    }

    /// <summary>
    /// On a value component the row is stored and millibar is recomputed from component 0, the only
    /// value list. On the unit component the lists are rebuilt for the new unit from the current
    /// millibar value.
    /// </summary>
    public void Selected(int component, int row)
    {
        if(component < _options.Count)
        {
            _selectedIndices[component] = row;
            switch(_airPressureScale)
            {
                // Millibar rows are used directly; every other unit is converted back to millibar.
                case AirPressureUnit.Millbar:
                    _airPressureMMBar = _options[0][_selectedIndices[0]].Value;
                    break;
                case AirPressureUnit.Bar:
                    _airPressureMMBar = _airPressureConverter.BarToMBar(_options[0][_selectedIndices[0]].Value);
                    break;
                case AirPressureUnit.InchOfHG:
                    _airPressureMMBar = _airPressureConverter.InchHGToMbar(_options[0][_selectedIndices[0]].Value);
                    break;
                case AirPressureUnit.MillimeterOfMercury:
                    _airPressureMMBar = _airPressureConverter.MMofHGToMbar( _options[0][_selectedIndices[0]].Value);
                    break;
                case AirPressureUnit.Pascal:
                    _airPressureMMBar = _airPressureConverter.PascalToMBar(_options[0][_selectedIndices[0]].Value);
                    break;
                case AirPressureUnit.Hectopascal:
                    _airPressureMMBar = _airPressureConverter.HectoPascalToMBar(_options[0][_selectedIndices[0]].Value);
                    break;
            }
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
            }

        }
        else
        {
            // Parsing the numeric string row + 1 yields the unit with that value; the rebuild
            // keeps the pressure and changes only the rows and the preset.
            Enum.TryParse((row + 1).ToString(), out AirPressureUnit result);
            PopulateListValues(result);
            // Tells listeners that the component row counts and labels were replaced.
            UnitsChanged?.Invoke(this, null);
        }
    }

    private string ResolveDisplay(AirPressureUnit scale, double value)
    {
        return _airPressureConverter.GetString(scale, value);
    }

    public int GetDefaultSelected(int component)
    {
        if (component < _options.Count)
        {
            return _selectedIndices[component];
        }
        else
        {
            // Inverse of the row + 1 mapping: a unit with value 3 is preset on row 2.
            return Convert.ToInt32((AirPressureUnit)_airPressureScale - 1);
        }
    }

    public string CurrentSelectionTitle
    {
        get
        {
            // Formats the pending pressure in the unit currently shown, which may differ from the
            // preference unit.
            return ResolveDisplay(_airPressureScale, _airPressureMMBar);

        }
    }

    public string GetTitleForComponent(int component)
    {
        // Components carry no title text.
        return "";
    }

    public string ValueDisplay
    {
        get
        {
            // Reads the committed item value and the preference unit, not the pending picker
            // state, so picker changes appear here only after SetModelValue writes them.
            if (_item.GetValue() is double value)
            {
                return ResolveDisplay(_preferences.AirPressureUnit.Id, value);
            }
            else return "-";
        }
    }

    public void SetModelValue()
    {
        try {
          // Any exception from the item is logged and not rethrown, so the caller gets no signal
          // that the write failed.
          _item.SetValue(_airPressureMMBar);

        }
        catch(Exception ex)
        {
            RenvaRexLogger.Instance.Exception(ex);
        }
    }

    public void SetValue(double? value)
    {
        // A null value is ignored; otherwise the lists are rebuilt in the current unit so the
        // preset rows follow the new pressure.
        if (value is not null)
        {
            _airPressureMMBar = (double)value;
            PopulateListValues(_airPressureScale);
        }
    }

    public double? GetValue()
    {
        // Returns the pending millibar value, which may not have been written to the item yet.
        return _airPressureMMBar;
    }
}

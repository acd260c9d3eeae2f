/*
 * Lets a multi-column picker edit a length that is held internally in centimeters.
 * PopulateListValues builds one row list per value column for the chosen LengthUnit and picks each
 * column's starting row from _currentSizeCM. One extra column after the value columns lists the
 * units themselves. Selected either rebuilds _currentSizeCM from the rows chosen in every value
 * column, or switches units and rebuilds the columns around the unchanged centimeter value. The
 * SubViewItem is written only by SetModelValue, while ValueDisplay always reads the item's stored
 * value rather than the pending edit.
 */
using System.ComponentModel;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

public class SubitemSizeConverter : ISubViewItemConverter<double?>
{
    /// <summary>
    /// Unit the value columns were last built for. Selected switches on it to turn the chosen rows
    /// back into centimeters.
    /// </summary>
    private LengthUnit _currentScale;

    /// <summary>
    /// One inner list per value column, each built so that a row's position equals its Index. The
    /// unit column is not stored here.
    /// </summary>
    public List<List<OptionRowData>> _options = new();
    /// <summary>
    /// Chosen row per value column, kept parallel to _options and cleared and rebuilt together with
    /// it.
    /// </summary>
    public List<int> _selectedIndices = new List<int>();

    /// <summary>
    /// The pending length in centimeters and the only value SetModelValue writes back.
    /// </summary>
    double _currentSizeCM;
    private ISizeConverter _sizeConverter;
    IPreferencesModel _model;
    SubViewItem _item;

    /// <summary>
    /// Raised after the user picks a new unit, because the number and contents of the columns
    /// change.
    /// </summary>
    public event EventHandler UnitsChanged;
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Replaces both lists for the given unit, then raises PropertyChanged for
    /// CurrentSelectionTitle. Each column's starting row is the highest row whose value does not
    /// exceed the matching part of _currentSizeCM. This floors the length to the column grid and
    /// clamps it to the last row. When no row qualifies, for example for a negative length, row 0
    /// is used.
    /// </summary>
    private void PopulateListValues(LengthUnit scale)
    {
        _currentScale = scale;
        _options.Clear();
        _selectedIndices.Clear();

        if (scale == LengthUnit.FeetInches)
        {
            //Column 1 feet 0 to 49 feet
            List<OptionRowData> feetList = new List<OptionRowData>();
            for (int i = 0; i < 50; i++)
            {
                feetList.Add(new OptionRowData() { Index = i, Display = i.ToString(), Value = Convert.ToDouble(i) });
            }

            //Column 2 inches 0 to 11inches
            List<OptionRowData> inchList = new List<OptionRowData>();
            for (int i = 0; i < 12; i++)
            {
                inchList.Add(new OptionRowData() { Index = i, Display = i.ToString(), Value = Convert.ToDouble(i) });
            }

            //Column 3 inch fractions 0 to 7/8 in eighths
            List<OptionRowData> inchEighthList = new List<OptionRowData>();
            // Row 0 has an empty label, so whole inches show no fraction.
            inchEighthList.Add(new OptionRowData() { Index = 0, Display = string.Empty, Value = Convert.ToDouble(0) });
            inchEighthList.Add(new OptionRowData() { Index = 1, Display = "1/8", Value = Convert.ToDouble(0.125) });
            inchEighthList.Add(new OptionRowData() { Index = 2, Display = "1/4", Value = Convert.ToDouble(0.25) });
            inchEighthList.Add(new OptionRowData() { Index = 3, Display = "3/8", Value = Convert.ToDouble(0.375) });
            inchEighthList.Add(new OptionRowData() { Index = 4, Display = "1/2", Value = Convert.ToDouble(0.5) });
            inchEighthList.Add(new OptionRowData() { Index = 5, Display = "5/8", Value = Convert.ToDouble(0.625) });
            inchEighthList.Add(new OptionRowData() { Index = 6, Display = "3/4", Value = Convert.ToDouble(0.75) });
            inchEighthList.Add(new OptionRowData() { Index = 7, Display = "7/8", Value = Convert.ToDouble(0.875) });

            _options.Add(feetList);
            _options.Add(inchList);
            _options.Add(inchEighthList);

            // Each part of the length is converted separately and then matched against its own
            // column.
            var feet = _sizeConverter.CMToFullFeet(_currentSizeCM);
            var inches = _sizeConverter.CMToFullInches(_currentSizeCM);
            var eighthInch = _sizeConverter.CMToInchesEighth(_currentSizeCM);

            var feetItem = feetList
            .OrderByDescending(itm => itm.Index)
             .Where(itm => itm.Value <= feet)
             .FirstOrDefault();

            if (feetItem != null)
            {
                _selectedIndices.Add(feetItem.Index);
            }
            else
            {
                _selectedIndices.Add(0);
            }

            var inchItem = inchList
             .OrderByDescending(itm => itm.Index)
             .Where(itm => itm.Value <= inches)
             .FirstOrDefault();

            if (inchItem != null)
            {
                _selectedIndices.Add(inchItem.Index);
            }
            else
            {
                _selectedIndices.Add(0);
            }

            // Unlike the other columns, this compares the row Index rather than its Value, so the
            // converter's result is read as a count of eighths from 0 to 7.
            var inchEighthItem = inchEighthList
            .OrderByDescending(itm => itm.Index)
             .Where(itm => itm.Index <= eighthInch)
             .FirstOrDefault();

            if (inchEighthItem != null)
            {
                _selectedIndices.Add(inchEighthItem.Index);
            }
            else
            {
                _selectedIndices.Add(0);
            }
        }
        else if (scale == LengthUnit.MetersCentimeter)
        {
            //Column 1 Meters 0 to 9m
            List<OptionRowData> metList = new List<OptionRowData>();
            for (int i = 0; i < 10; i++)
            {
                metList.Add(new OptionRowData() { Index = i, Display = i.ToString(), Value = Convert.ToDouble(i) });
            }
            //Column 2 Centimeter 0 to 99cm
            List<OptionRowData> cmList = new List<OptionRowData>();
            for (int i = 0; i < 100; i++)
            {
                cmList.Add(new OptionRowData() { Index = i, Display = i.ToString(), Value = Convert.ToDouble(i) });
            }
            _options.Add(metList);
            _options.Add(cmList);

            // Example: 175.4 cm gives 1 meter and 75.4 cm, and 75.4 floors to centimeter row 75. A
            // length of 1234 cm gives 12 meters, which clamps to meter row 9.
            var meters = Math.Floor(_currentSizeCM / 100);
            var cms = _currentSizeCM % 100;

            var meterItem = metList
            .OrderByDescending(itm => itm.Index)
             .Where(itm => itm.Value <= meters)
             .FirstOrDefault();

            if (meterItem != null)
            {
                _selectedIndices.Add(meterItem.Index);
            }
            else
            {
                _selectedIndices.Add(0);
            }

            var cmItem = cmList
            .OrderByDescending(itm => itm.Index)
             .Where(itm => itm.Value <= cms)
             .FirstOrDefault();

            if (cmItem != null)
            {
                _selectedIndices.Add(cmItem.Index);
            }
            else
            {
                _selectedIndices.Add(0);
            }
        }
        else if (scale == LengthUnit.Inches)
        {
            //Column 1 inches 0 to 119 whole inches
            List<OptionRowData> inchList = new List<OptionRowData>();
            for (int i = 0; i < 120; i++)
            {
                inchList.Add(new OptionRowData() { Index = i, Display = i.ToString(), Value = Convert.ToDouble(i) });
            }
          
            _options.Add(inchList);

            // With 120 rows, a length of 120 inches or more selects the last row, 119.
            var inches = _sizeConverter.CMToInches(_currentSizeCM);
            var inchItem = inchList
                .OrderByDescending(itm => itm.Index)
                .Where(itm => itm.Value <= inches)
                .FirstOrDefault();

            if (inchItem != null)
            {
                _selectedIndices.Add(inchItem.Index);
            }

        }
        else
        {
            //Column 1 Whole Feet 0 to 49 feet
            List<OptionRowData> feetList = new List<OptionRowData>();
            for (int i = 0; i < 50; i++)
            {
                feetList.Add(new OptionRowData() { Index = i, Display = i.ToString(), Value = Convert.ToDouble(i) });
            }
            //Column 2 tenth feet 0 to 9 tenth feet 
            List<OptionRowData> tenTHList = new List<OptionRowData>();
            for (int i = 0; i < 10; i++)
            {
                tenTHList.Add(new OptionRowData() { Index = i, Display = i.ToString(), Value = Convert.ToDouble(i) });
            }
            _options.Add(feetList);
            _options.Add(tenTHList);

            // This else branch handles every unit not matched above, including LengthUnit.Feet,
            // which Selected reads as whole feet plus tenths.
            var feet = _sizeConverter.CMToFullFeet(_currentSizeCM);
            var tenthFoot = _sizeConverter.CMToTenthFoot(_currentSizeCM);

            var feetItem = feetList
            .OrderByDescending(itm => itm.Index)
             .Where(itm => itm.Value <= feet)
             .FirstOrDefault();

            if (feetItem != null)
            {
                _selectedIndices.Add(feetItem.Index);
            }
            else
            {
                _selectedIndices.Add(0);
            }

            var tenthItem = feetList
              .OrderByDescending(itm => itm.Index)
             .Where(itm => itm.Value <= tenthFoot)
             .FirstOrDefault();

            if (tenthItem != null)
            {
                _selectedIndices.Add(tenthItem.Index);
            }
            else
            {
                _selectedIndices.Add(0);
            }
        }

        // Listeners re-read CurrentSelectionTitle, which formats _currentSizeCM in _currentScale.
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
        }
    }
    
    /// <summary>
    /// Seeds _currentSizeCM from the item. If the item's value is not a double, the field keeps its
    /// default of 0. The starting unit comes from the preferences model.
    /// </summary>
    public SubitemSizeConverter(SubViewItem item, IPreferencesModel model,ISizeConverter sizeConverter)
    {
        _model = model;
        _item = item;
        _sizeConverter = sizeConverter;
        var oVal = _item.GetValue();
        if (oVal is double?)
        {
            double? val = oVal as double?;
            if (val.HasValue)
            {
                _currentSizeCM = val.Value;
            }
            else
            {
                _currentSizeCM = 0;
            }
        }

        PopulateListValues(_model.LengthUnit.Id);
    }

    /// <summary>
    /// For example, FeetInches gives 4 columns: feet, inches, eighths and units.
    /// </summary>
    public int NumberComponents => _options.Count + 1; // One extra for the unit of measure

    /// <summary>
    /// Any component index past the value columns counts as the unit column, whose row count is the
    /// number of LengthUnit names.
    /// </summary>
    public int GetRowsFormComponent(int component)
    {
        if (component < _options.Count)
        {
            return _options[component].Count;
        }
        return Enum.GetNames(typeof(LengthUnit)).Count();
    }

    public string GetDisplayValueForComponentRow(int component, int row)
    {
        if (component < _options.Count)
        {
            return _options[component][row].Display;
        }
            // The unit column maps row r to the LengthUnit with numeric value r + 1. Selected and
            // GetDefaultSelected use the same offset.
            return ((LengthUnit)(row + 1)).ToLengthName();
    }

    public string ResolveDisplay(LengthUnit scale, double value)
    {
        return _sizeConverter.GetString(scale, value);
    }

    /// <summary>
    /// Component indices below _options.Count are value columns, and any higher index is the unit
    /// column.
    /// </summary>
    public void Selected(int component, int row)
    {
        if (component < _options.Count)
        {
            // The row is stored first because each case below reads the selected row of every
            // column, not just the one that changed.
            _selectedIndices[component] = row;
            switch(_currentScale)
            {
                case LengthUnit.Feet:
                    {
                        //FeetTenthFeet
                        _currentSizeCM = _sizeConverter.FootTenthFootToCM(
                            Convert.ToInt32(_options[0][_selectedIndices[0]].Value),
                            Convert.ToInt32(_options[1][_selectedIndices[1]].Value)
                            );
                        break;
                    }
                // The eighths column passes its row Index (0 to 7) rather than its fractional
                // Value.
                case LengthUnit.FeetInches:
                    {
                        //FeetInchesEightInches
                        _currentSizeCM = _sizeConverter.FootInchesEigthInchToCM(
                            Convert.ToInt32(_options[0][_selectedIndices[0]].Value),
                            Convert.ToInt32(_options[1][_selectedIndices[1]].Value),
                            Convert.ToInt32(_options[2][_selectedIndices[2]].Index));
                        break;
                    }
                // Meters times 100 plus centimeters: rows 1 and 75 give 175 cm.
                case LengthUnit.MetersCentimeter:
                    {
                        //MetersCentimeter
                        _currentSizeCM = (_options[0][_selectedIndices[0]].Value * 100) + _options[1][_selectedIndices[1]].Value;
                        break;
                    }
                case LengthUnit.Inches:
                    {
                        //Inches
                        _currentSizeCM = _sizeConverter.InchesToCM(
                            _options[0][_selectedIndices[0]].Value
                            );
                        break;
                    }
            }
            // Only the title changes here. The column layout stays the same, so UnitsChanged is
            // not raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("CurrentSelectionTitle"));
            }
            return;
        }
        LengthUnit newType;
        // Parses the numeric text of row + 1 into a unit. The centimeter value is kept, and only
        // the columns and their selected rows are rebuilt around it.
        Enum.TryParse<LengthUnit>((row + 1).ToString(), out newType);
        PopulateListValues(newType);
        // Raised after the rebuild, so listeners that re-read NumberComponents and row counts see
        // the new layout.
        UnitsChanged?.Invoke(this, null);
    }

    public int GetDefaultSelected(int component)
    {
        if (component < _options.Count)
        {
            return _selectedIndices[component];
        }
        // Inverse of the unit column mapping: the unit with value n is row n - 1.
        return Convert.ToInt32(_currentScale - 1);
    }

    /// <summary>
    /// Formats the pending, unsaved value in the picker's current unit. Assignments are ignored.
    /// </summary>
    public string CurrentSelectionTitle
    {
        get
        {
            return ResolveDisplay(_currentScale, _currentSizeCM);
        }
        set
        {

        }
    }

    /// <summary>
    /// Shows the item's stored value in the model's preferred unit, not the pending edit in the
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
                    return ResolveDisplay(_model.LengthUnit.Id, sVal.Value);
                }
            }
            return "-";
        }
    }

    /// <summary>
    /// Writes the pending centimeter value to the item. Any exception is logged and swallowed, so
    /// callers get no failure signal.
    /// </summary>
    public void SetModelValue()
    {
        try
        {
            _item.SetValue(_currentSizeCM);
        }
        catch (Exception e)
        {
            RenvaRexLogger.Instance.Exception(e);
        }
    }

    /// <summary>
    /// A null value leaves all state untouched. Otherwise the columns are rebuilt in the current
    /// unit so the selected rows follow the new value.
    /// </summary>
    public void SetValue(double? value)
    {
        if (value.HasValue)
        {
            _currentSizeCM = value.Value;
            PopulateListValues(_currentScale);
        }
    }

    /// <summary>
    /// Returns the pending value in centimeters, not the item's stored one.
    /// </summary>
    public double? GetValue()
    {
        return _currentSizeCM;
    }

}

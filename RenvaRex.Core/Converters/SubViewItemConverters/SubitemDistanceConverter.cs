/*
 * Lets a user pick a distance on a multi-column picker while the value is kept in meters. The
 * constructor reads the item's value and the preferred unit. PopulateListValues then builds one
 * column of distance steps in that unit and selects the row nearest below the stored distance.
 * Selected either turns a chosen step back into meters, or switches the unit and rebuilds the
 * column from the same meters. SetModelValue writes the meters back to the item, and
 * PropertyChanged tells bound views that CurrentSelectionTitle changed after each rebuild or value
 * pick.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;
using System.ComponentModel;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

public class SubitemDistanceConverter : ISubViewItemConverter<double?>, INotifyPropertyChanged
{
    private IPreferencesModel _model;
    private SubViewItem _item;
    private IDistanceConverter _distanceConverter;
    /// <summary>
    /// The unit the value column is currently built in; it can differ from the preference unit once
    /// the user picks another unit in the last column.
    /// </summary>
    private DistanceUnit _distanceScale;
    private double _distanceInMeters;

    /// <summary>
    /// Raised, with null event args, only after the unit column changes and the value column has
    /// been rebuilt.
    /// </summary>
    public event EventHandler UnitsChanged;

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Rebuilds the value column for the given unit and selects the highest step not above the
    /// converted distance, falling back to row 0 when no step qualifies. The three cases differ
    /// only in step size and range; a unit outside these three leaves _options empty, so only the
    /// unit column remains.
    /// </summary>
    private void PopulateListValues(DistanceUnit scale)
    {
        _distanceScale = scale;
        _options.Clear();
        _selectedIndices.Clear();

        switch (scale)
        {
            case DistanceUnit.Miles:
                {
                    var conversionValue = _distanceConverter.MetersToMiles(_distanceInMeters);

                    var index = 0;
                    var opts = new List<OptionRowData>();
                    // 140 half-mile steps from 0.0 to 69.5; halves are exact in a double, so the
                    // running counter does not drift.
                    for (double i = 0; i < 70; i += .5)
                    {

                        opts.Add(new OptionRowData { Value = i, Display = $"{i:0.0}", Index = index++ });
                    }
                    _options.Add(opts);
                    // Rounds to one decimal, then takes the largest step at or below that value: a
                    // conversion of about 3.107 miles rounds to 3.1 and selects 3.0, index 6. A
                    // distance past the last step selects the last step.
                    var bestOption = opts.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(conversionValue, 1)).FirstOrDefault();
                    if (bestOption != null)
                    {
                        _selectedIndices.Add(bestOption.Index);
                    }
                    else
                    {
                        _selectedIndices.Add(0);

                    }
                    break;
                }
            case DistanceUnit.Kilometers:
                {
                    var conversionValue = _distanceConverter.MetersToKiloMeters(_distanceInMeters);

                    var index = 0;
                    var opts = new List<OptionRowData>();
                    // 110 whole-kilometer steps from 0 to 109. The kilometer value is rounded to a
                    // whole number before matching, so 4.6 km selects 5.
                    for (double i = 0; i < 110; i++)
                    {

                        opts.Add(new OptionRowData { Value = i, Display = $"{i:0}", Index = index++ });
                    }
                    _options.Add(opts);
                    var bestOption = opts.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(conversionValue)).FirstOrDefault();
                    if (bestOption != null)
                    {
                        _selectedIndices.Add(bestOption.Index);
                    }
                    else
                    {
                        _selectedIndices.Add(0);

                    }
                    break;
                }
            case DistanceUnit.NauticalMiles:
                {
                    var conversionValue = _distanceConverter.MetersToNauticalMiles(_distanceInMeters);

                    var index = 0;
                    var opts = new List<OptionRowData>();
                    // 120 half-nautical-mile steps from 0.0 to 59.5, matched the same way as
                    // miles.
                    for (double i = 0; i < 60; i += .5)
                    {

                        opts.Add(new OptionRowData { Value = i, Display = $"{i:0.0}", Index = index++ });
                    }
                    _options.Add(opts);
                    var bestOption = opts.OrderByDescending(itm => itm.Index).Where(itm => itm.Value <= Math.Round(conversionValue, 1)).FirstOrDefault();
                    if (bestOption != null)
                    {
                        _selectedIndices.Add(bestOption.Index);
                    }
                    else
                    {
                        _selectedIndices.Add(0);

                    }
                    break;
                }
        }
        // The title depends on _distanceScale, which was just set here, so bound views also
        // refresh when only the unit changed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));

    }

    /// <summary>
    /// One inner list per value column; PopulateListValues clears it and then adds at most one
    /// list, and Selected always reads index 0.
    /// </summary>
    public List<List<OptionRowData>> _options = new List<List<OptionRowData>>();
    /// <summary>
    /// Selected row for each value column, kept in step with _options.
    /// </summary>
    public List<int> _selectedIndices = new List<int>();


    public SubitemDistanceConverter(SubViewItem item, IPreferencesModel model, IDistanceConverter distanceConverter)
    {
        _model = model;
        _item = item;
        _distanceConverter = distanceConverter;

        // A missing or non-double item value starts the picker at zero meters.
        if (item.GetValue() is double t)
        {
            _distanceInMeters = t;
        }
        else
        {
            _distanceInMeters = 0;
        }

        PopulateListValues(model.DistanceUnit.Id);
    }


    /// <summary>
    /// The value columns plus one trailing unit column.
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
            // The unit column has one row per DistanceUnit member, so the enum's members and
            // numbering must match the row+1 mapping used below.
            return Enum.GetNames(typeof(DistanceUnit)).Length;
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
            // The cast happens first and 1 is then added to the enum, so row 0 maps to unit value
            // 1; this assumes units are numbered from 1 without gaps.
            return ((DistanceUnit)row + 1).ToDistanceName();
        }
    }

    public void Selected(int component, int row)
    {
        if (component < _options.Count)
        {
            // Picking a row replaces the meters with the converted step value, so a stored
            // distance of about 3.107 miles becomes exactly 3.0 miles once a row is picked.
            _selectedIndices[component] = row;

            switch (_distanceScale)
            {
                case DistanceUnit.Kilometers:
                    {
                        _distanceInMeters = _distanceConverter.KilometersToMeters(_options[0][_selectedIndices[0]].Value);
                    }
                    break;
                case DistanceUnit.Miles:
                    {
                        _distanceInMeters = _distanceConverter.MilesToMeters(_options[0][_selectedIndices[0]].Value);
                    }
                    break;
                case DistanceUnit.NauticalMiles:
                    {
                        _distanceInMeters = _distanceConverter.NauticalMilesToMeters(_options[0][_selectedIndices[0]].Value);
                    }
                    break;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));
        }
        else
        {
            DistanceUnit distanceMeasurement;
            // Parses row+1 as a number to get the unit back, mirroring the row+1 in
            // GetDisplayValueForComponentRow.
            Enum.TryParse((row + 1).ToString(), out distanceMeasurement);
            // The rebuild keeps _distanceInMeters, so the same distance is reselected among the
            // new unit's steps.
            PopulateListValues(distanceMeasurement);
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
            // The inverse of the row+1 mapping: unit value 2 selects row 1.
            return Convert.ToInt32(_distanceScale - 1);
        }

    }

    private string ResolveDisplay(DistanceUnit scale, double value)
    {
        return DisplayValue(scale, value);
    }

    public string DisplayValue(DistanceUnit scale, double value)
    {
        return _distanceConverter.GetString(scale, value, 1);
    }

    /// <summary>
    /// Formats the picker's working value in the unit currently chosen in the picker, asking
    /// GetString for one decimal.
    /// </summary>
    public string CurrentSelectionTitle => ResolveDisplay(_distanceScale, _distanceInMeters);


    public string ValueDisplay
    {
        get
        {
            // Unlike CurrentSelectionTitle, this reads the value stored in the item and formats it
            // in the preference unit, so picks not yet saved do not show here.
            if (_item.GetValue() is double d)
            {
                return ResolveDisplay(_model.DistanceUnit.Id, d);
            }
            return "-";
        }

    }

    public void SetModelValue()
    {
        try
        {
            // Any exception from the item is logged and not rethrown, so the caller is not told
            // the write failed.
            _item.SetValue(_distanceInMeters);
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
            _distanceInMeters = value.Value;
            // Reselects the row for the new value in the current unit; a null value leaves
            // everything unchanged.
            PopulateListValues(_distanceScale);
        }
    }

    public double? GetValue()
    {
        return _distanceInMeters;
    }



}

using System.ComponentModel;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

/// <summary>
/// Edits a weight stored in grams through two picker columns in the user's weight unit: whole
/// pounds and tenths of a pound, pounds and ounces, or kilograms and tenths of a kilogram. The last
/// column picks the unit.
/// </summary>
public class SubitemWeightConverter : ISubViewItemConverter<double?>
{
    private const int MaxWholeUnits = 200;

    private readonly IWeightConverter _weightConverter;
    private readonly IPreferencesModel _model;
    private readonly SubViewItem _item;
    private WeightUnit _currentScale;
    private double _currentWeightGrams;

    public List<List<OptionRowData>> _options = new();
    public List<int> _selectedIndices = new();

    public event EventHandler UnitsChanged;
    public event PropertyChangedEventHandler PropertyChanged;

    public SubitemWeightConverter(SubViewItem item, IPreferencesModel model, IWeightConverter weightConverter)
    {
        _item = item;
        _model = model;
        _weightConverter = weightConverter;
        _currentWeightGrams = _item.GetValue() is double grams ? grams : 0;

        PopulateListValues(_model.WeightUnit.Id);
    }

    /// <summary>
    /// The unit column is always last, at index _options.Count.
    /// </summary>
    public int NumberComponents => _options.Count + 1;

    public int GetRowsFormComponent(int component)
        => component < _options.Count ? _options[component].Count : Enum.GetNames(typeof(WeightUnit)).Length;

    /// <summary>
    /// Unit row r is WeightUnit value r + 1.
    /// </summary>
    public string GetDisplayValueForComponentRow(int component, int row)
        => component < _options.Count ? _options[component][row].Display : ((WeightUnit)(row + 1)).ToWeightName();

    public void Selected(int component, int row)
    {
        if (component < _options.Count)
        {
            _selectedIndices[component] = row;
            var whole = (int)_options[0][_selectedIndices[0]].Value;
            var part = (int)_options[1][_selectedIndices[1]].Value;
            _currentWeightGrams = _currentScale switch
            {
                WeightUnit.PoundsOunces => _weightConverter.PoundsOuncesToGrams(whole, part),
                WeightUnit.Kilograms => _weightConverter.KiloGramsToGrams(whole + part / 10.0),
                _ => _weightConverter.PoundsToGrams(whole + part / 10.0)
            };
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));
            return;
        }

        // Rebuilding from the stored grams keeps the weight in the new unit.
        PopulateListValues((WeightUnit)(row + 1));
        UnitsChanged?.Invoke(this, EventArgs.Empty);
    }

    public int GetDefaultSelected(int component)
        => component < _options.Count ? _selectedIndices[component] : (int)_currentScale - 1;

    public string CurrentSelectionTitle => _weightConverter.GetString(_currentScale, _currentWeightGrams);

    /// <summary>
    /// The item's saved value in the preferences unit; "-" when nothing is stored.
    /// </summary>
    public string ValueDisplay => _item.GetValue() is double grams
        ? _weightConverter.GetString(_model.WeightUnit.Id, grams)
        : "-";

    public void SetModelValue()
    {
        try
        {
            _item.SetValue(_currentWeightGrams);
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
            _currentWeightGrams = value.Value;
            PopulateListValues(_currentScale);
        }
    }

    public double? GetValue() => _currentWeightGrams;

    /// <summary>
    /// Builds the whole-unit column (0 to 199) and the part column (ounces 0 to 15, or tenths 0 to
    /// 9), selecting the rows at or below the stored weight.
    /// </summary>
    private void PopulateListValues(WeightUnit scale)
    {
        _currentScale = scale;
        _options.Clear();
        _selectedIndices.Clear();

        int whole;
        int part;
        int partRows;
        switch (scale)
        {
            case WeightUnit.PoundsOunces:
                whole = _weightConverter.GramsToFullPounds(_currentWeightGrams);
                part = _weightConverter.GramsToOuncesRemainder(_currentWeightGrams);
                partRows = 16;
                break;
            case WeightUnit.Kilograms:
                // Counted in whole tenths, so conversion noise (12.699...) does not drop a tenth.
                var kilogramTenths = (int)Math.Round(_weightConverter.GramsToKiloGrams(_currentWeightGrams) * 10);
                whole = kilogramTenths / 10;
                part = kilogramTenths % 10;
                partRows = 10;
                break;
            default:
                var poundTenths = (int)Math.Round(_weightConverter.GramsToPounds(_currentWeightGrams) * 10);
                whole = poundTenths / 10;
                part = poundTenths % 10;
                partRows = 10;
                break;
        }

        _options.Add(BuildRows(MaxWholeUnits, i => i.ToString()));
        _options.Add(BuildRows(partRows, i => scale == WeightUnit.PoundsOunces ? $"{i} oz" : $".{i}"));
        _selectedIndices.Add(Math.Clamp(whole, 0, MaxWholeUnits - 1));
        _selectedIndices.Add(Math.Clamp(part, 0, partRows - 1));

        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));
    }

    private static List<OptionRowData> BuildRows(int count, Func<int, string> display)
        => Enumerable.Range(0, count)
            .Select(i => new OptionRowData { Index = i, Display = display(i), Value = i })
            .ToList();
}

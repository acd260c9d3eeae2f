/*
 * Edits a duration that the item stores as whole seconds, using a three-column picker for hours,
 * minutes and seconds. The value lives in a TimeSpan that the constructor or SetValue fills from
 * seconds. Selected rebuilds it one column at a time, and SetModelValue writes it back as rounded
 * total seconds.
 */
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.UI;
using System.ComponentModel;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

internal class SubitemDurationConverter : ISubViewItemConverter<int?>, INotifyPropertyChanged
{
    private SubViewItem _item;
    private TimeSpan _duration;

    public event EventHandler UnitsChanged;

    public event PropertyChangedEventHandler PropertyChanged;


    public SubitemDurationConverter(SubViewItem item, IPreferencesModel model)
    {
        _item = item;
        if (item.GetValue() is int i)
        {
            _duration = TimeSpan.FromSeconds(i);
        }
        else
        {
            _duration = TimeSpan.FromSeconds(0);
        }
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));

    }


    public int NumberComponents => 3;

    /// <summary>
    /// Hours run from 0 to 23, and minutes and seconds from 0 to 59; any other column has no rows.
    /// </summary>
    public int GetRowsFormComponent(int compoment)
    {
        switch (compoment)
        {
            case 0:
                return 24;
            case 1:
                return 60;
            case 2:
                return 60;

            default: return 0;

        }
    }

    public string GetDisplayValueForComponentRow(int component, int row)
    {
        switch (component)
        {
            case 0:
                return row.ToString();
            case 1:
                return row.ToString();
            case 2:
                return row.ToString();

            default: return "?";

        }
    }

    public void Selected(int component, int row)

    {
        switch (component)
        {
            case 0:
                // Each pick replaces one component and keeps the other two: 1:02:05 with minute
                // row 30 becomes 1:30:05.
                _duration = new TimeSpan(row, _duration.Minutes, _duration.Seconds);
                break;
            case 1:
                _duration = new TimeSpan(_duration.Hours, row, _duration.Seconds);
                break;
            case 2:
                _duration = new TimeSpan(_duration.Hours, _duration.Minutes, row);
                break;

        }
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSelectionTitle)));
    }

    public int GetDefaultSelected(int component)
    {
        switch (component)
        {
            case 0:
                // Returns components rather than totals, so a stored 3725 seconds preselects rows
                // 1, 2 and 5.
                return _duration.Hours;
            case 1:
                return _duration.Minutes;
            case 2:
                return _duration.Seconds;

            default: return 0;

        }
    }

    /// <summary>
    /// Leaves out leading zero units: 3725 seconds reads "1 hour   2 mins   5 secs" and 65 reads "1
    /// min   5 secs". A plural suffix appears only for counts above 1.
    /// </summary>
    private string ResolveDisplay(TimeSpan value)
    {
        if (value.Hours > 0)
        {
            return $"{value.Hours} hour{(value.Hours > 1 ? "s" : string.Empty)}   {value.Minutes} min{(value.Minutes > 1 ? "s" : string.Empty)}   {value.Seconds} secs";

        }

        if (value.Minutes > 0)
        {
            return $"{value.Minutes} min{(value.Minutes > 1 ? "s" : string.Empty)}   {value.Seconds} secs";
        }


        return $"{value.Seconds} second{(value.Seconds > 1 ? "s" : string.Empty)}";
    }

    public string CurrentSelectionTitle => ResolveDisplay(_duration);

    public string ValueDisplay
    {
        get
        {
            // Reads the value stored in the item rather than the picker's working duration, so
            // picks not yet saved do not show here.
            if (_item.GetValue() is int i)
            {
                return ResolveDisplay(TimeSpan.FromSeconds(i));
            }
            return "-";
        }
    }

    public void SetModelValue()
    {
        try
        {
            // Convert.ToInt32 rounds TotalSeconds to the nearest whole second; failures are logged
            // and not rethrown.
            _item.SetValue(Convert.ToInt32(_duration.TotalSeconds));
        }
        catch (Exception e)
        {
            RenvaRexLogger.Instance.Exception(e);
        }
    }

    public void SetValue(int? value)
    {
        if (value.HasValue)
        {
            // Raises no PropertyChanged, so bindings on CurrentSelectionTitle are not told of the
            // new value.
            _duration = TimeSpan.FromSeconds(value.Value);
        }
    }

    public int? GetValue()
    {
        return Convert.ToInt32(_duration.TotalSeconds);
    }
}

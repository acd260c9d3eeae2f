// Stand-in for Mono.Android (no Android workload here): Android.Database.MatrixCursor, rows held in memory.
namespace Android.Database;

public class MatrixCursor : Java.Lang.Object, ICursor
{
    readonly string[] _columns;
    readonly List<object[]> _rows = new();
    int _position = -1;

    public MatrixCursor(string[] columnNames)
    {
        _columns = columnNames;
    }

    public int Count => _rows.Count;

    public void AddRow(object[] columnValues) => _rows.Add(columnValues);

    public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);

    public bool MoveToFirst() => Move(0);

    public bool MoveToNext() => Move(_position + 1);

    /// <summary>
    /// A null cell gives an empty string here, while Android's MatrixCursor gives null.
    /// </summary>
    public string GetString(int columnIndex) => Convert.ToString(Value(columnIndex), System.Globalization.CultureInfo.InvariantCulture);

    public int GetInt(int columnIndex) => Convert.ToInt32(Value(columnIndex));

    public long GetLong(int columnIndex) => Convert.ToInt64(Value(columnIndex));

    public void Close()
    {
    }

    bool Move(int position)
    {
        _position = Math.Min(position, _rows.Count);
        return _position < _rows.Count;
    }

    object Value(int columnIndex) => _position >= 0 && _position < _rows.Count ? _rows[_position][columnIndex] : throw new CursorIndexOutOfBoundsException();
}

// Stand-in for Mono.Android (no Android workload here): the rows of a query that finds nothing (no content provider runs here).
using Android.Database;

namespace Android.Content;

sealed class EmptyCursor : Java.Lang.Object, ICursor
{
    readonly string[] _columns;

    public EmptyCursor(string[] columns)
    {
        _columns = columns ?? System.Array.Empty<string>();
    }

    public int Count => 0;

    public int GetColumnIndex(string columnName) => System.Array.IndexOf(_columns, columnName);

    public bool MoveToFirst() => false;

    public bool MoveToNext() => false;

    public string GetString(int columnIndex) => throw new CursorIndexOutOfBoundsException();

    public int GetInt(int columnIndex) => throw new CursorIndexOutOfBoundsException();

    public long GetLong(int columnIndex) => throw new CursorIndexOutOfBoundsException();

    public void Close()
    {
    }
}

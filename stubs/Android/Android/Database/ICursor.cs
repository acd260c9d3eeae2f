// Stand-in for Mono.Android (no Android workload here): Android.Database.ICursor, the rows a query returns.
using Android.Runtime;

namespace Android.Database;

public interface ICursor : IJavaObject
{
    int Count { get; }

    int GetColumnIndex(string columnName);

    bool MoveToFirst();

    bool MoveToNext();

    string GetString(int columnIndex);

    int GetInt(int columnIndex);

    long GetLong(int columnIndex);

    void Close();
}

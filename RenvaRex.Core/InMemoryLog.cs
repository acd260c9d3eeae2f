using MvvmCross;
using RenvaRex.Core.Services;

namespace RenvaRex.Core
{
    /// <summary>
    /// The most recent log lines, kept in memory so that a user can send them from the device
    /// (for example after five taps on the login logo).
    /// </summary>
    public static class InMemoryLog
    {
        private const int MaxLines = 500;

        private static readonly Queue<string> _lines = new Queue<string>();

        /// <summary>
        /// Keeps the line with its time; the oldest line goes once MaxLines are kept.
        /// </summary>
        public static void Add(string line)
        {
            lock (_lines)
            {
                _lines.Enqueue($"{DateTime.Now:O} {line}");
                if (_lines.Count > MaxLines)
                {
                    _lines.Dequeue();
                }
            }
        }

        /// <summary>
        /// Shares the kept lines as a text file through the platform's sharing.
        /// </summary>
        public static void Send()
        {
            string text;
            lock (_lines)
            {
                text = string.Join(Environment.NewLine, _lines);
            }

            Mvx.IoCProvider.Resolve<ISharingPlugin>().ShareTextAsFile("log.txt", text, "text/plain");
        }
    }
}

using System.Collections.ObjectModel;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Imaging
{
    /// <summary>
    /// A photo album of the device library. Its media are read on first use of Items and read
    /// again by Refresh; Dispose stops a read still in progress.
    /// </summary>
    public class Album : IDisposable
    {
        private readonly Func<uint> _count;
        private readonly Func<CancellationToken, IEnumerable<Media>> _loadMedia;
        private readonly CancellationTokenSource _disposeCts = new CancellationTokenSource();
        private ObservableCollection<Media> _items;

        public Album(string name, Func<uint> count, Func<CancellationToken, IEnumerable<Media>> loadMedia)
        {
            Name = name;
            _count = count;
            _loadMedia = loadMedia;
        }

        public string Name { get; }

        public uint Count => _count?.Invoke() ?? 0;

        public bool HasMedia => Count > 0;

        public ObservableCollection<Media> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new ObservableCollection<Media>();
                    Load();
                }

                return _items;
            }
        }

        /// <summary>
        /// Reads the album again into the same collection, so views bound to Items see the change.
        /// </summary>
        public void Refresh()
        {
            if (_items == null)
                return;

            _items.Clear();
            Load();
        }

        public void Dispose()
        {
            _disposeCts.Cancel();
            _items?.Clear();
        }

        private void Load()
        {
            if (_disposeCts.IsCancellationRequested)
                return;

            foreach (var media in _loadMedia(_disposeCts.Token) ?? Enumerable.Empty<Media>())
            {
                if (_disposeCts.IsCancellationRequested)
                    break;
                _items.Add(media);
            }
        }
    }
}

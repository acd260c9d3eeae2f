// Stand-in for Mono.Android (no Android workload here): Android.OS.ParcelFileDescriptor.AutoCloseOutputStream.
namespace Android.OS;

public partial class ParcelFileDescriptor
{
    /// <summary>
    /// Derives from System.IO.Stream here, whereas Mono.Android's class derives from
    /// Java.IO.FileOutputStream.
    /// </summary>
    public class AutoCloseOutputStream : Stream
    {
        readonly ParcelFileDescriptor _descriptor;

        public AutoCloseOutputStream(ParcelFileDescriptor fd)
        {
            _descriptor = fd;
        }

        public override bool CanRead => false;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override long Length => _descriptor.Stream.Length;

        public override long Position
        {
            get => _descriptor.Stream.Position;
            set => throw new NotSupportedException();
        }

        public override void Flush() => _descriptor.Stream.Flush();

        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        public override void Write(byte[] buffer, int offset, int count) => _descriptor.Stream.Write(buffer, offset, count);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _descriptor.Close();
            base.Dispose(disposing);
        }
    }
}

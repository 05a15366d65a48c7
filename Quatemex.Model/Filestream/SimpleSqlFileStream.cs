/*
 * Wraps SQL Server's SqlFileStream for one entity's FILESTREAM value, forwarding every Stream
 * member to it unchanged and exposing the entity it was opened for, so the caller keeps row and
 * stream together.
 */
using System.Data.SqlTypes;
using System.IO;
using Quatemex.Model.Entities;

namespace Quatemex.Model.Filestream
{
    /// <summary>
    /// Stream over the FILESTREAM data of one entity's row, opened through its path and
    /// transaction context.
    /// </summary>
    public class SimpleSqlFileStream : Stream
    {
        // Held as Stream, so the type loads where SqlFileStream is missing (Mono).
        private readonly Stream _stream;

        public SimpleSqlFileStream(IFileStreamEntity entity, string path, byte[] transactionContext, FileAccess access)
        {
            Entity = entity;
            // SqlFileStream opens the file through the transaction context, so that SQL
            // transaction must still be open here, and the stream must be disposed before the
            // transaction commits.
            _stream = new SqlFileStream(path, transactionContext, access);
        }

        public IFileStreamEntity Entity { get; }

        public override bool CanRead => _stream.CanRead;
        public override bool CanSeek => _stream.CanSeek;
        public override bool CanWrite => _stream.CanWrite;
        public override long Length => _stream.Length;

        public override long Position
        {
            get => _stream.Position;
            set => _stream.Position = value;
        }

        public override void Flush() => _stream.Flush();
        public override int Read(byte[] buffer, int offset, int count) => _stream.Read(buffer, offset, count);
        public override long Seek(long offset, SeekOrigin origin) => _stream.Seek(offset, origin);
        public override void SetLength(long value) => _stream.SetLength(value);
        public override void Write(byte[] buffer, int offset, int count) => _stream.Write(buffer, offset, count);

        /// <summary>
        /// Only an explicit Dispose or Close, both of which pass disposing as true, closes the
        /// inner SqlFileStream; base.Dispose then finishes the Stream's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _stream.Dispose();

            base.Dispose(disposing);
        }
    }
}

/*
 * Shares one underlying stream among threads while giving each managed thread its own position.
 * Under a single lock, each read or write moves the base stream to the calling thread's saved
 * position, performs the operation and saves the new position. One thread's reads therefore never
 * move another's position. A thread that has not yet set a position starts at 0. Length, SetLength
 * and Flush pass straight through without the lock.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace PdfCore
{
	internal class ThreadPositionStream : System.IO.Stream
	{
		/// <summary>
		/// Maps a managed thread id to that thread's current position.
		/// </summary>
		private Dictionary<int, long> positions;
		private object syncRoot;
		private Stream baseStream;
		#region Constructors / Destructor

		internal ThreadPositionStream(System.IO.Stream stream)
		{
			baseStream = stream;
			syncRoot = new object();
            positions = new Dictionary<int, long>();
        }

		#endregion

		#region Public methods

		public override long Length
		{ get { return baseStream.Length; } }

		public override long Position
		{
            get
            {
                // Reports 0 for a thread that has no saved position yet.
                lock (syncRoot)
                {
                long position = 0;
                if (positions.ContainsKey(System.Threading.Thread.CurrentThread.ManagedThreadId))
                {
                    position = positions[System.Threading.Thread.CurrentThread.ManagedThreadId];
                }
                return position;
                }
            }
            // Setting the position takes the same lock as Read and ReadByte.
            set { lock (syncRoot) { positions[System.Threading.Thread.CurrentThread.ManagedThreadId] = value; } }
        }

		public override bool CanRead
		{ get { return baseStream.CanRead; } }

		public override bool CanWrite
		{ get { return baseStream.CanWrite; } }

		public override bool CanSeek
		{ get { return baseStream.CanSeek; } }

		public override int Read(byte[] buffer, int offset, int count)
		{
            lock (syncRoot)
            {
                long position = 0;
                if (positions.ContainsKey(System.Threading.Thread.CurrentThread.ManagedThreadId))
                {
                    position = positions[System.Threading.Thread.CurrentThread.ManagedThreadId];
                }

                // Without this step, a read would continue from wherever the last thread left the
                // base stream.
                baseStream.Position = position;
                int bytesRead = baseStream.Read(buffer, offset, count);
                positions[System.Threading.Thread.CurrentThread.ManagedThreadId] = baseStream.Position;
                return bytesRead;
            }
		}

		public override int ReadByte()
		{
            lock (syncRoot)
            {

                long position = 0;
                if (positions.ContainsKey(System.Threading.Thread.CurrentThread.ManagedThreadId))
                {
                    position = positions[System.Threading.Thread.CurrentThread.ManagedThreadId];
                }
                baseStream.Position = position;
                int result = baseStream.ReadByte();
                positions[System.Threading.Thread.CurrentThread.ManagedThreadId] = baseStream.Position;
                return result;
            }
		}

		/// <summary>
		/// Writes go to this thread's position under the lock, as reads do.
		/// </summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
            lock (syncRoot)
            {
                long position;
                // TryGetValue leaves position at 0 when this thread has no entry, so the first
                // write goes to the start of the stream.
                positions.TryGetValue(System.Threading.Thread.CurrentThread.ManagedThreadId, out position);
                baseStream.Position = position;
                baseStream.Write(buffer, offset, count);
                positions[System.Threading.Thread.CurrentThread.ManagedThreadId] = baseStream.Position;
            }
		}

		public override void WriteByte(byte value)
		{
            lock (syncRoot)
            {
                long position;
                positions.TryGetValue(System.Threading.Thread.CurrentThread.ManagedThreadId, out position);
                baseStream.Position = position;
                baseStream.WriteByte(value);
                positions[System.Threading.Thread.CurrentThread.ManagedThreadId] = baseStream.Position;
            }
		}

		/// <summary>
		/// Changes the base stream's length without the lock; saved positions are left as they are,
		/// even ones past the new end.
		/// </summary>
		public override void SetLength(long value)
		{ baseStream.SetLength(value); }

		public override void Flush()
		{ baseStream.Flush(); }

		public override long Seek(long offset, System.IO.SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					// Every seek changes only the calling thread's saved position, and the result
					// is that thread's new position.
					this.Position = offset;
					break;
				case SeekOrigin.Current:
					this.Position += offset;
					break;
				case SeekOrigin.End:
					// End adds the offset to the length, so a negative offset moves back from the
					// end: with length 100, offset -10 gives position 90.
					this.Position = baseStream.Length + offset;
					break;
			}
			return this.Position;
		}

		#endregion
	}
}

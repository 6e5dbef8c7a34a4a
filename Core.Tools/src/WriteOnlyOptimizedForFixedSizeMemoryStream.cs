using System;
using System.Diagnostics;
using System.IO;
using Core.Types;

namespace Core.Tools
{
	/// <summary>
	/// A write-only stream that fills a preallocated array of the expected size. If more data
	/// arrives than fits, it switches to a growable MemoryStream once and stays with it.
	/// </summary>
	public class WriteOnlyOptimizedForFixedSizeMemoryStream : Stream
	{
		[CanBeNull] private MemoryStream _memoryStream;
		[CanBeNull] private byte[] _buffer;
		private long _position;

		public WriteOnlyOptimizedForFixedSizeMemoryStream(int optimizedCapacity)
		{
			if (optimizedCapacity <= 0)
			{
				throw new ArgumentOutOfRangeException("optimizedCapacity");
			}
			_buffer = new byte[optimizedCapacity];
		}

		public override long Length
		{
			// Length and Position are always equal, because writes only ever append.
			get { return _position; }
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (_memoryStream != null)
			{
				_memoryStream.Write(buffer, offset, count);
				_position += count;
				return;
			}
			Debug.Assert(_buffer != null, "_buffer != null");
			if (_position + count > _buffer.Length)
			{
				// Fixed length buffer was not enough for the data to be written,
				// switch to dynamically resizable memory stream.
				_memoryStream = new MemoryStream(_buffer.Length);
				// Copy already serialized data from the buffer
				_memoryStream.Write(_buffer, 0, (int)_position);
				// Copy the entire new request
				_memoryStream.Write(buffer, offset, count);
				_position += count;
				// After the switch, _memoryStream holds all the data, and _buffer is released.
				_buffer = null;
				return;
			}
			Buffer.BlockCopy(buffer, offset, _buffer, (int)_position, count);
			_position += count;
		}

		public override long Position
		{
			get { return _position; }
			set { throw new NotSupportedException("WriteOnlyOptimizedForFixedSizeMemoryStream does not support changing position!"); }
		}

		/// <summary>
		/// Returns a valid array with the serialized data only after the stream has been closed!
		/// </summary>
		[NotNull]
		public byte[] ToNewArrayValidAfterStreamIsClosed()
		{
			if (_memoryStream != null)
			{
				return _memoryStream.ToArray();
			}
			Debug.Assert(_buffer != null, "_buffer != null");
			// When the buffer is exactly full, the internal array itself is returned without a
			// copy, so the caller shares it with the stream.
			if (_position == _buffer.Length) // Buffer is exactly filled, reuse it as is
			{
				return _buffer;
			}
			byte[] res = new byte[_position];
			Buffer.BlockCopy(_buffer, 0, res, 0, (int)_position);
			return res;
		}

		[NotNull]
		public byte[] GetBufferValidOnlyIfStreamIsAlive()
		{
			if (_memoryStream != null)
			{
				// The array returned may be longer than Length; only the first Length bytes are
				// valid.
				return _memoryStream.GetBuffer();
			}
			Debug.Assert(_buffer != null, "_buffer != null");
			return _buffer;
		}

		[CanBeNull]
		internal byte[] GetBufferForTesting()
		{
			// Visible only for testing
			return _buffer;
		}

		[CanBeNull]
		internal MemoryStream GetMemoryStreamForTesting()
		{
			// Visible only for testing
			return _memoryStream;
		}

		public override void Flush()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException("WriteOnlyOptimizedForFixedSizeMemoryStream does not support seeking!");
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException("WriteOnlyOptimizedForFixedSizeMemoryStream does not support changing length!");
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException("WriteOnlyOptimizedForFixedSizeMemoryStream does not support reading!");
		}

		public override bool CanRead
		{
			get { return false; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return true; }
		}
	}
}

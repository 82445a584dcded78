/*
 * Reads a whole file into memory, then hands out values from it in order: single bytes, 16- and
 * 32-bit integers stored most significant byte first, and strings stored as a 32-bit length
 * followed by that many ASCII bytes. Open must succeed before any Get call, because the stream is
 * null until then. Each Get advances the one shared position.
 */
using System;
using System.IO;
using System.Text;

namespace Zenvodor.AO
{
	/// <summary>
	/// Reads big-endian values from a binary file.
	/// </summary>
	public class BinFile
	{
		private string fileName;
		private Stream stream;
		
		public BinFile()
		{
			fileName = string.Empty;
			stream = null;
		}
		
		public string FileName
		{
			get { return fileName; }
		}
		
		/// <summary>
		/// When the file doesn't exist, this returns false and leaves the file name and stream as
		/// they were.
		/// </summary>
		public bool Open(string fileName)
		{
			if(File.Exists(fileName)) {
				this.fileName = fileName;
				// The whole file is read at once, so no handle stays open on it.
				stream = new MemoryStream(File.ReadAllBytes(fileName));
				return true;
			}
			return false;
		}
		
		public byte[] GetBytes(int length)
		{
			byte[] bytes = new byte[length];
			stream.Read(bytes, 0, length);
			return bytes;
		}
		
		public byte GetByte()
		{
			byte[] bytes = GetBytes(1);
			return bytes[0];
		}
		
		public short GetShort()
		{
			byte[] bytes = GetBytes(2);
			// On a little-endian host the bytes are reversed so BitConverter reads them as
			// big-endian; for example 0x01 0x02 gives 258.
			if(BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			return BitConverter.ToInt16(bytes, 0);
		}
		
		public ushort GetUShort()
		{
			byte[] bytes = GetBytes(2);
			if(BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			return BitConverter.ToUInt16(bytes, 0);
		}
		
		public int GetInt()
		{
			byte[] bytes = GetBytes(4);
			if(BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			return BitConverter.ToInt32(bytes, 0);
		}
		
		public uint GetUInt()
		{
			byte[] bytes = GetBytes(4);
			if(BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			return BitConverter.ToUInt32(bytes, 0);
		}
		
		public string GetString()
		{
			// The length prefix is itself a big-endian int; for example 00 00 00 03 followed by
			// the bytes of "abc" gives "abc".
			int length = GetInt();
			byte[] bytes = GetBytes(length);
			return Encoding.ASCII.GetString(bytes);
		}
	}
}

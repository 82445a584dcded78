using System.IO;
using System.Text;

namespace Zenvodor.Utilities
{
   /// <summary>
   /// Reads big-endian numbers and ASCII text from a binary file, one value after another.
   /// </summary>
   public class BinFile
   {
      private readonly byte[] bytes;
      private int position;

      /// <summary>
      /// Reads the whole file at once. A missing file reads as empty, and reading past the end
      /// gives zeros, so a count read from it is 0.
      /// </summary>
      public BinFile(string fileName)
      {
         bytes = File.Exists(fileName) ? File.ReadAllBytes(fileName) : new byte[0];
      }

      /// <summary>
      /// Reads a big-endian 32-bit signed number.
      /// </summary>
      public int ReadInt32()
      {
         byte[] b = Read(4);
         return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
      }

      /// <summary>
      /// Reads a big-endian 32-bit unsigned number.
      /// </summary>
      public uint ReadUInt32()
      {
         return (uint)ReadInt32();
      }

      /// <summary>
      /// Reads <paramref name="length"/> bytes as ASCII text; a negative length throws.
      /// </summary>
      public string ReadString(int length)
      {
         return Encoding.ASCII.GetString(Read(length));
      }

      private byte[] Read(int length)
      {
         byte[] buffer = new byte[length];
         int count = System.Math.Min(length, bytes.Length - position);
         System.Array.Copy(bytes, position, buffer, 0, count);
         position += count;
         return buffer;
      }
   }
}

using System.Collections.Generic;
using Zenvodor.Utilities;

namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents an ignore list.
	/// </summary>
	public class IgnoreList
	{
		private BinFile binFile;
		private List<uint> ids = new List<uint>();

		/// <summary>
		/// Initializes a new instance of the <see cref="Zenvodor.FC.AO.IgnoreList"/> class.
		/// </summary>
		public IgnoreList()
		{
		}

		/// <summary>
		/// Gets the ignore ids.
		/// </summary>
		public List<uint> Ids
		{
			get { return ids; }
		}

		/// <summary>
		/// Reads IgnoreList.bin.
		/// </summary>
		/// <param name="path">The path where the file resides.</param>
		public void Read(string path)
		{
			// Cleared first, so reading twice replaces the list instead of appending to it.
			ids.Clear();
			// File layout: a 32-bit count followed by that many 32-bit ids. A zero or negative
			// count yields an empty list.
			binFile = new BinFile(Zenvodor.Utilities.Path.Combine(path, "IgnoreList.bin"));
			int count = binFile.ReadInt32();
			for (int i = 0; i < count; i++)
				ids.Add(binFile.ReadUInt32());
		}
	}
}

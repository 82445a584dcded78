using System.Collections.Generic;
using System.IO;
using Zenvodor.AO;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
	/// <summary>
	/// Holds information about anonymous users that are globally ignored
	/// by a character.
	/// </summary>
	public class IgnoreList
	{
		private BinFile binFile = new BinFile();
		private List<uint> ids = new List<uint>();
		
		public IgnoreList()
		{
		}
		
		public List<uint> Ids
		{
			get { return ids; }
		}
		
		public void Read(string path)
		{
			// Cleared first so a missing file gives an empty list.
			ids.Clear();
			
			if(!binFile.Open(Path.Combine(path, "IgnoreList.bin")))
				return;
			
			// Big-endian count and then that many 4-byte ids.
			int count = binFile.GetInt();
			for (int i = 0; i < count; ++i) {
				ids.Add(binFile.GetUInt());
			}
		}
	}
}

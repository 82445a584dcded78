using System.Collections.Generic;
using Zenvodor.Utilities;

namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents a list of text macros.
	/// </summary>
	public class TextMacros
	{
		private BinFile binFile;
		private List<TextMacro> macros = new List<TextMacro>();

		/// <summary>
		/// Initializes a new instance of the <see cref="Zenvodor.FC.AO.TextMacros"/> class.
		/// </summary>
		public TextMacros()
		{
		}

		/// <summary>
		/// Gets a list of <see cref="Zenvodor.FC.AO.TextMacro"/>s.
		/// </summary>
		public List<TextMacro> Macros
		{
			get { return macros; }
		}

		/// <summary>
		/// Reads TextMacro.bin
		/// </summary>
		/// <param name="path">The path where the bin file resides.</param>
		public void Read(string path)
		{
			// Cleared first so that a repeated Read does not duplicate macros.
			macros.Clear();
			binFile = new BinFile(Zenvodor.Utilities.Path.Combine(path, "TextMacro.bin"));

			// Each record holds an id, then a length-prefixed name, then a length-prefixed
			// command, all lengths being 32-bit.
			int count = binFile.ReadInt32();
			for(int i = 0; i < count; i++)
			{
				TextMacro macro = new TextMacro();

				macro.Id = binFile.ReadInt32();
				int len = binFile.ReadInt32();
				macro.Name = binFile.ReadString(len);
				len = binFile.ReadInt32();
				macro.Command = binFile.ReadString(len);
				macros.Add(macro);
			}
		}
	}
}

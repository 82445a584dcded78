/*
 * Reads a character's text macros from TextMacro.bin through BinFile. The file holds a big-endian
 * 32-bit count, then for each macro an int ID and two length-prefixed ASCII strings, the name and
 * then the command. Read empties the list first, so a missing file leaves it empty.
 */
using System.Collections.Generic;
using System.IO;
using Zenvodor.AO;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
	/// <summary>
	/// Contains text macros of a character.
	/// </summary>
	public class TextMacros
	{
		private BinFile binFile = new BinFile();
		private List<TextMacro> macros = new List<TextMacro>();
		
		public TextMacros()
		{
		}
		
		public List<TextMacro> Macros
		{
			get { return macros; }
		}
		
		public void Read(string path)
		{
			macros.Clear();
			
			if(!binFile.Open(Path.Combine(path, "TextMacro.bin")))
				return;
			
			// A count of zero or less gives no macros.
			int count = binFile.GetInt();
			for (int i = 0; i < count; ++i) {
				TextMacro macro = new TextMacro();
				macro.Id = binFile.GetInt();
				macro.Name = binFile.GetString();
				macro.Command = binFile.GetString();
				macros.Add(macro);
			}
		}
	}
	
	/// <summary>
	/// Description of TextMacro.
	/// </summary>
	public class TextMacro
	{
		private int id;
		private string name;
		private string command;
		
		public int Id
		{
			get { return id; }
			set { id = value; }
		}
		
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		
		public string Command
		{
			get { return command; }
			set { command = value; }
		}
		
		public override string ToString()
		{
			// For example ID 3, name "hi" and command "/say hello" show as "[ID::3] hi: /say
			// hello".
			return string.Format("[ID::{0}] {1}: {2}", id, name, command);
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;

namespace Zenvodor.AO
{
	/// <summary>
	/// Description of CfgFile.
	/// </summary>
	public class CfgFile
	{
		private Dictionary<string,string> nodes = new Dictionary<string, string>();
		
		public CfgFile()
		{
		}
		
		public Dictionary<string,string> Nodes
		{
			get { return nodes; }
		}
		
		public bool Read(string fileName)
		{
			if(!File.Exists(fileName))
				return false;

			string[] lines = File.ReadAllLines(fileName);
			
			foreach (string line in lines) {
				// Splits at the first space or '=' only, so "Name=My Map" gives key "Name" and
				// value "My Map". A line with no separator is skipped; a repeated key keeps its
				// last value.
				string[] parts = line.Split(new char[] { ' ', '=' }, 2);
				if(parts.Length == 2)					
					nodes[parts[0]] = parts[1];
			}
			return true;
		}
		
		public bool Write(string fileName)
		{
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, string> node in nodes) {
				// Pairs are always written with a space separator, even if the file read them with
				// '='.
				string line = string.Format("{0} {1}", node.Key, node.Value);
				lines.Add(line);
			}
			File.WriteAllLines(fileName, lines.ToArray());
			return true;
		}
	}
}

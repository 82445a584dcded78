using System.Collections.Generic;
using System.IO;

namespace Zenvodor.FC
{
	/// <summary>
	/// Represents a configuration file.
	/// </summary>
	public class CfgFile
	{
		private Dictionary<string, string> nodes = new Dictionary<string, string>();

		/// <summary>
		/// Initializes a new instance of the <see cref="Zenvodor.FC.CfgFile"/> class.
		/// </summary>
		public CfgFile()
		{
		}

		/// <summary>
		/// Gets the dictionary of configuration nodes.
		/// </summary>
		public Dictionary<string, string> Nodes
		{
			get { return nodes; }
		}

		/// <summary>
		/// Reads the nodes from a configuration file.
		/// </summary>
		/// <param name="fileName">The configuration file to read from.</param>
		/// <returns>true on success; otherwise false.</returns>
		public bool Read(string fileName)
		{
			if (!File.Exists(fileName))
				return false;

			string[] lines = File.ReadAllLines(fileName);
			foreach (string s in lines)
			{
				string[] node = s.Split(new char[] { ' ', '=' }, 2);
				// Lines without a separator are skipped; a repeated key keeps its last value.
				if (node.Length == 2)
					nodes[node[0]] = node[1];
			}
			return true;
		}

		/// <summary>
		/// Writes the configuration file.
		/// </summary>
		/// <param name="fileName">The file name to write to.</param>
		/// <returns>true on success; otherwise false.</returns>
		public bool Write(string fileName)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kvp in nodes)
			{
				// Always writes with a space separator, even when the file read used '='.
				string s = string.Format("{0} {1}", kvp.Key, kvp.Value);
				lines.Add(s);
			}
			File.WriteAllLines(fileName, lines.ToArray());
			return true;
		}
	}
}

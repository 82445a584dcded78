using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents the Map folder.
	/// </summary>
	public class Map
	{
		private XmlFile xmlFile;
		private XmlElement rkElement;
		private XmlElement slElement;
		private DirectoryInfo dirInfo;

		private List<MapFile> files;

		/// <summary>
		/// Initializes a new instance of the <see cref="Map"/> class.
		/// </summary>
		public Map()
		{
			xmlFile = null;
			dirInfo = null;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="Map"/> class using an <see cref="XmlFile"/> object.
		/// </summary>
		/// <param name="xmlFile"></param>
		public Map(XmlFile xmlFile)
		{
			this.xmlFile = xmlFile;
			dirInfo = null;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="Map"/> and uses the specified path and map name 
		/// to locate the directory that contains the map files.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <param name="map">The name of the map folder.</param>
		public Map(string path, string map)
		{
			// A missing folder leaves dirInfo null, so IsValid(Map) and Files then throw.
			if (Map.IsValid(path, map))
				dirInfo = new DirectoryInfo(GetPath(path, map));
			else
				dirInfo = null;
			xmlFile = null;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="Map"/> using a <see cref="DirectoryInfo"/> object.
		/// </summary>
		/// <param name="dirInfo">An <see cref="DirectoryInfo"/> object.</param>
		public Map(DirectoryInfo dirInfo)
		{
			this.dirInfo = dirInfo;
			xmlFile = null;
		}

		/// <summary>
		/// Returns an instance of the <see cref="Map"/> class that corresponds to the default RubiKa map.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <returns>An instance of the <see cref="Map"/> class that corresponds to the deault RubiKa map.</returns>
		public static Map DefaultRK(string path)
		{
			// "normal" is the folder name used for the default RubiKa map.
			return new Map(path, "normal");
		}

		/// <summary>
		/// Returns an instance of the <see cref="Map"/> class that corresponds to the default Shadowlands map.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <returns>An instance of the <see cref="Map"/> class that corresponds to the deault Shadowlands map.</returns>
		public static Map DefaultSL(string path)
		{
			return new Map(path, "Shadowlands");
		}

		/// <summary>
		/// Gets the <see cref="System.IO.DirectoryInfo"/> object.
		/// </summary>
		public DirectoryInfo DirInfo
		{
			get { return dirInfo; }
		}

		#region Check methds

		/// <summary>
		/// Determines whether the specified map exists and contains any map files.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <param name="map">The name of the map folder.</param>
		/// <returns></returns>
		public static bool IsValid(string path, string map)
		{
			// Only checks that the folder exists; it does not check for any map files.
			return Directory.Exists(GetPath(path, map));
		}

		/// <summary>
		/// Determines whether the map exists and contains any map files based on a <see cref="Map"/> object.
		/// </summary>
		/// <param name="map">A <see cref="Map"/> object.</param>
		/// <returns></returns>
		public static bool IsValid(Map map)
		{
			return map.dirInfo.Exists;
		}

		#endregion

		#region Path methods

		/// <summary>
		/// Gets the full path of the specified map file.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <param name="map">The name of the map folder.</param>
		/// <param name="file">The filename with extention, where applicable.</param>
		/// <returns>The full path of the specified map file.</returns>
		public static string GetFile(string path, string map, string file)
		{
			return Zenvodor.Utilities.Path.Combine(GetPath(path, map), file);
		}

		/// <summary>
		/// Gets the full path of the specified map.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <param name="map">The name of the map folder.</param>
		/// <returns>The full path of the specified map.</returns>
		public static string GetPath(string path, string map)
		{
			// Map folders always sit under the install's cd_image/textures/PlanetMap, never under
			// the per-user prefs path.
			return Zenvodor.Utilities.Path.Combine(path, "cd_image", "textures", "PlanetMap", map);
		}

		/// <summary>
		/// Gets a list of all available maps.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <returns>A list of all available maps.</returns>
		public static List<Map> List(string path)
		{
			// Returns null, not an empty list, when the path is missing or there are no map
			// folders.
			if (string.IsNullOrEmpty(path))
				return null;

			DirectoryInfo dirInfo = new DirectoryInfo(Zenvodor.Utilities.Path.Combine(path, "cd_image", "textures", "PlanetMap"));
			if (!dirInfo.Exists)
				return null;

			DirectoryInfo[] dirs = dirInfo.GetDirectories();
			if (dirs.Length > 0)
			{
				List<Map> maps = new List<Map>();
				foreach (DirectoryInfo d in dirs)
				{
					// Maps built here have no XmlFile, so RubiKa and Shadowlands return null for
					// them.
					Map map = new Map(d);
					maps.Add(map);
				}
				return maps;
			}
			return null;
		}
		/// <summary>
		/// Gets all MapData files in the specified directoy.
		/// </summary>
		/// <param name="dirInfo">A DirectoryInfo object in which to search for MapData files.</param>
		/// <returns></returns>
		public static string[] GetFiles(DirectoryInfo dirInfo)
		{
			if (!dirInfo.Exists)
				return null;

			// Returns names only, not full paths, and null when no .txt files exist.
			FileInfo[] files = dirInfo.GetFiles("*.txt");

			if (files.Length > 0)
			{
				string[] fileNames = new string[files.Length];
				for (int i = 0; i < files.Length; i++)
					fileNames[i] = files[i].Name;
				return fileNames;
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Gets a list of <see cref="MapFile"/> instances.
		/// </summary>
		public List<MapFile> Files
		{
			get
			{
				if (files == null)
				{
					files = new List<MapFile>();
					// Parsed once and cached. Files that fail to parse, or that lack Name or Type,
					// are dropped without notice.
					foreach (FileInfo fileInfo in dirInfo.GetFiles("*.txt"))
					{
						MapFile file = MapFile.Read(fileInfo);
						if (file != null && file.IsValid)
							files.Add(file);
					}
				}
				return files;
			}
		}

		/// <summary>
		/// Gets or sets the filename of the RubiKa map.
		/// </summary>
		public string RubiKa
		{
			get
			{
				if (RKElement != null)
					return XmlFile.StripQuotes(RKElement.GetAttribute("value"));
				return null;
			}
			set
			{
				// The setter does nothing when there is no Prefs element to write to.
				if (RKElement != null)
					RKElement.SetAttribute("value", XmlFile.AddQuotes(value));
			}
		}

		/// <summary>
		/// Gets the RubiKa <see cref="XmlElement"/>.
		/// </summary>
		private XmlElement RKElement
		{
			get
			{
				// The lookup is cached only when it succeeds; a null result is retried on the next
				// read.
				if (rkElement == null)
				{
					if (xmlFile == null || xmlFile.DocumentElement == null)
						return null;
					// Reads the PlanetMapIndexFile value element.
					rkElement = xmlFile.GetElement("Value", "PlanetMapIndexFile");
				}
				return rkElement;
			}
		}

		/// <summary>
		/// Gets or sets the filename of the Shadowlands map.
		/// </summary>
		public string Shadowlands
		{
			get
			{
				if (SLElement != null)
					return XmlFile.StripQuotes(SLElement.GetAttribute("value"));
				return null;
			}
			set
			{
				if (SLElement != null)
					SLElement.SetAttribute("value", XmlFile.AddQuotes(value));
			}
		}

		/// <summary>
		/// Gets the Shadowlands <see cref="XmlElement"/>.
		/// </summary>
		private XmlElement SLElement
		{ 
			get
			{
				if (slElement == null)
				{
					if (xmlFile == null || xmlFile.DocumentElement == null)
						return null;
					// Reads the ShadowlandMapIndexFile value element.
					slElement = xmlFile.GetElement("Value", "ShadowlandMapIndexFile");
				}
				return slElement;
			}
		}
	}
}

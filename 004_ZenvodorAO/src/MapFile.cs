/*
 * Describes one map from a config file read by CfgFile: its Name and Type keys, and an optional
 * coordinates XML file named by CoordsFile. Read returns null only when the file doesn't exist,
 * and IsValid tells whether both Name and Type were found. Equality goes by name alone, and the ==
 * and != operators, Equals and GetHashCode all agree on it, so two files with the same Name count
 * as one map in sets and dictionaries.
 */
using System;
using System.IO;
using Zenvodor.AO.Xml;
using Zenvodor.Utilities;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
	/// <summary>
	/// Encapsulates a map file (.dat).
	/// </summary>
	public class MapFile : IEquatable<MapFile>
	{
		private FileInfo	fileInfo;
		private string		name;
		private string		type;
		private CfgFile 	config;
		private XmlFile		coordsFile;
		
		public MapFile ()
		{
		}
		
		#region Properties
		
		public FileInfo FileInfo
		{
			get { return fileInfo; }
		}
		
		public string Name
		{
			get { return name; }
		}
		
		public string Type
		{
			get { return type; }
		}
		
		public CfgFile Config
		{
			get { return config; }
		}
		
		public XmlFile CoordFile
		{
			get { return coordsFile; }
		}
		
		public bool IsValid
		{
			get
			{
				// Empty strings count as missing too.
				if(string.IsNullOrEmpty(name) || string.IsNullOrEmpty(type))
					return false;
				
				return true;
			}
		}
		
		#endregion
		
		public static MapFile Read(FileInfo fileInfo)
		{
			if(!fileInfo.Exists)
				return null;
			
			MapFile map = new MapFile();
			map.fileInfo = fileInfo;
			
			map.config = new CfgFile();
			if(map.config.Read(fileInfo.FullName)) {
				// A missing Name or Type line leaves it null, so the map is not valid; a missing
				// CoordsFile line leaves CoordFile null.
				map.config.Nodes.TryGetValue("Name", out map.name);
				map.config.Nodes.TryGetValue("Type", out map.type);
				
				// An empty CoordsFile value is treated the same as a missing one.
				if(map.config.Nodes.ContainsKey("CoordsFile") && !string.IsNullOrEmpty(map.config.Nodes["CoordsFile"])) {
					map.coordsFile = new XmlFile();
					// CoordsFile is resolved against the parent of the map file's folder; for
					// example a map in Maps/Foo with CoordsFile "Coords.xml" reads
					// Maps/Coords.xml.
					map.coordsFile.Read(Path.Combine(
						fileInfo.Directory.Parent.FullName,
						map.config.Nodes["CoordsFile"]));
				}
			}
			
			return map;
		}
		
		#region System.Object overrides
		
		public override string ToString()
		{
			return this.name;
		}
		
		#endregion
		
		#region IEquatable<MapFile> implementation
		
		public bool Equals(MapFile other)
		{
			if (other == null)
		      return false;
			
			// Names are compared exactly, case included; two maps that both lack a name are equal.
			return (this.name == other.name);
		}
		#endregion
		
		#region IEquatable<MapFile> overrides

		public override int GetHashCode()
		{
			// A null name, as with a map whose config gave no Name, hashes to 0.
			return this.name == null ? 0 : this.name.GetHashCode();
		}
		
		public override bool Equals(object obj)
		{
			MapFile other = obj as MapFile;
      		if (other != null)
      			return Equals(other);

      		// A plain string matches either the name, case included, or the full path, ignoring
      		// case, so a list of maps can be searched with either.
      		string s = obj as string;
      		if (s != null)
      			return (String.Equals(this.name, s) ||
			     		String.Equals(this.fileInfo.FullName, s, StringComparison.OrdinalIgnoreCase));
      	
      		// Any other object falls back to reference equality.
      		return base.Equals(obj);
		}
		
        public static bool operator==(MapFile map1, MapFile map2)
        {
            // References are checked first, so two nulls are equal and no method is called on
            // null; only then are the names compared.
            if (ReferenceEquals(map1, map2))
        		return true;

		    if (ReferenceEquals(map1, null))
		        return false;

		    if (ReferenceEquals(map2, null))
		        return false;

		    return map1.Equals(map2);
        }

        public static bool operator!=(MapFile map1, MapFile map2)
        {
            if (ReferenceEquals(map1, map2))
        		return false;

		    if (ReferenceEquals(map1, null))
		        return true;

		    if (ReferenceEquals(map2, null))
		        return true;

		    return !map1.Equals(map2);
        }
        
		#endregion
	}
}

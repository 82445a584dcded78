using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents a MapData-*.txt file.
	/// </summary>
	public class MapFile : IEquatable<MapFile>, IComparable<MapFile>
	{
		/// <summary>
		/// One File block of a map index. The keys that follow a File line fill in the most recent
		/// MapData.
		/// </summary>
		public class MapData
		{
			private string fileName;
			private int textureSize;
			private Size size;
			private Size tiles;
			private Rectangle rectangle;
			/// <summary>
			/// Gets or sets the filename.
			/// </summary>
			public string FileName
			{
				get { return fileName; }
				set { fileName = value; }
			}
			/// <summary>
			/// Gets or sets the size of the texture.
			/// </summary>
			public int TextureSize
			{
				get { return textureSize; }
				set { textureSize = value; }
			}
			/// <summary>
			/// Gets or sets the <see cref="System.Drawing.Size"/>.
			/// </summary>
			public Size Size
			{
				get { return size; }
				set { size = value; }
			}
			/// <summary>
			/// Gets the <see cref="System.Drawing.Size"/> of every tile in the map.
			/// </summary>
			public Size Tiles
			{
				get { return tiles; }
				set { tiles = value; }
			}
			/// <summary>
			/// Gets the <see cref="System.Drawing.Rectangle"/> of the map on the screen.
			/// </summary>
			public Rectangle Rectangle
			{
				get { return rectangle; }
				set { rectangle = value; }
			}

			private List<int> filePos = new List<int>();
			public List<int> FilePos
			{
				get { return filePos; }
			}

			/// <summary>
			/// Converts a string into an array of integers.
			/// </summary>
			/// <param name="text">The text to convert.</param>
			/// <returns>An array of integers.</returns>
			public static int[] StringToIntArray(string text)
			{
				// Values must be separated by single spaces. An empty part or a non-number throws
				// FormatException, and a null text throws.
				string[] parts = text.Split(' ');
				List<int> ints = new List<int>();
				foreach (string part in parts)
					ints.Add(Convert.ToInt32(part));
				return ints.ToArray();
			}
		}

		private FileInfo fileInfo;
		private string name;
		private string type;
		private CfgFile config;
		private XmlFile coordsFile;

		/// <summary>
		/// Initializes a new instance of the <see cref="MapFile"/> class.
		/// </summary>
		public MapFile()
		{
		}

		/// <summary>
		/// Gets the <see cref="System.IO.FileInfo"/> object.
		/// </summary>
		public FileInfo FileInfo
		{
			get { return fileInfo; }
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public string FileName
		{
			// Gives "folder/file" with a forward slash, for example "normal/MapData-1.txt". Equals
			// also accepts this form.
			get { return string.Format("{0}/{1}", fileInfo.Directory.Name, fileInfo.Name); }
		}

		/// <summary>
		/// Gets the name of the map.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Gets the type of the map.
		/// </summary>
		public string Type
		{
			get { return type; }
		}

		/// <summary>
		/// Gets the <see cref="Zenvodor.FC.CfgFile"/> object.
		/// </summary>
		public CfgFile Config
		{
			get { return config; }
		}
		/// <summary>
		/// Gets the <see cref="XmlFile"/> object.
		/// </summary>
		public XmlFile CoordFile
		{
			get { return coordsFile; }
		}

		private List<MapData> dataFiles = new List<MapData>();
		/// <summary>
		/// Gets a list of <see cref="MapFile.MapData"/> indexes.
		/// </summary>
		public List<MapData> DataFiles
		{
			get { return dataFiles; }
		}

		/// <summary>
		/// Determines if the map has both a name and a type.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(type))
					return false;
				return true;
			}
		}

		/// <summary>
		/// Parses a map index file line by line as "key value" or "key=value". Returns null when
		/// the file is missing or any line has an unknown key.
		/// </summary>
		public static MapFile Read(FileInfo fileInfo)
		{
			if (!fileInfo.Exists)
				return null;

			MapFile map = new MapFile();
			map.fileInfo = fileInfo;
			map.config = new CfgFile();
			string[] lines = File.ReadAllLines(fileInfo.FullName);
			MapData data = null;
			foreach (string line in lines)
			{
				// Splits at the first space or '=' only, so the value may itself contain spaces,
				// for example "Size 1024 2048".
				string[] nodeVal = line.Split(new char[] { ' ', '=' }, 2);
				// Lines with no separator, including blank lines, are skipped.
				if (nodeVal.Length == 2)
				{
					switch (nodeVal[0])
					{
						case "Name":
							map.name = XmlFile.StripQuotes(nodeVal[1]);
							break;
						case "Type":
							map.type = nodeVal[1];
							break;
						case "CoordsFile":
							// The coordinates file path is relative to the folder above the map
							// folder, that is PlanetMap.
							string fileName = Zenvodor.Utilities.Path.Combine(fileInfo.Directory.Parent.FullName, nodeVal[1]);
							map.coordsFile = new XmlFile();
							map.coordsFile.Load(fileName);
							break;
						case "File":
							data = new MapData();
							data.FileName = nodeVal[1];
							map.dataFiles.Add(data);
							break;
						// Keys before the first File line have no MapData and are ignored.
						case "TextureSize":
							if (data != null)
								data.TextureSize = Convert.ToInt32(nodeVal[1]);
							break;
						case "Size":
							if (data != null)
							{
								int[] xy = MapData.StringToIntArray(nodeVal[1]);
								// A value without exactly two numbers is ignored and leaves Size
								// unchanged.
								if (xy.Length == 2)
									data.Size = new System.Drawing.Size(xy[0], xy[1]);
							}
							break;
						case "Tiles":
							if (data != null)
							{
								int[] xy = MapData.StringToIntArray(nodeVal[1]);
								if (xy.Length == 2)
									data.Tiles = new Size(xy[0], xy[1]);
							}
							break;
						case "MapRect":
							if (data != null)
							{
								int[] xywh = MapData.StringToIntArray(nodeVal[1]);
								// MapRect needs x, y, width and height; any other count is
								// ignored.
								if (xywh.Length == 4)
									data.Rectangle = new Rectangle(xywh[0], xywh[1], xywh[2], xywh[3]);
							}
							break;
						case "FilePos":
							if (data != null)
								data.FilePos.Add(Convert.ToInt32(nodeVal[1]));
							break;
						default:
							// One unrecognised key rejects the whole file.
							return null;
					}
				}
			}

			return map;
		}

		#region overrides

		public override string ToString()
		{
			return name;
		}

		public override int GetHashCode()
		{
			// Hashing, equality and ordering all use name, so they throw on a MapFile that has no
			// name.
			return name.GetHashCode();
		}

		public bool Equals(MapFile other)
		{
			if (other == null)
				return false;
			return name.Equals(other.name);
		}

		/// <summary>
		/// Checks equality between current instance and another object.
		/// </summary>
		/// <param name="obj">The object to compare with the current instance.</param>
		/// <returns>true if current instance and <paramref name="obj"/> are equivalent; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			MapFile mapFile = obj as MapFile;
			if (mapFile != null) return Equals(mapFile);

			string s = obj as String;
			// A string matches either the map name or the "folder/file" FileName.
			if (s != null)
			{
				// Allow comparing with a map name or a file name
				if (this.name.Equals(s))
					return true;
				return this.FileName.Equals(s);
			}

			return false;
		}

		public static bool operator ==(MapFile map1, MapFile map2)
		{
			if (object.ReferenceEquals(map1, map2))
				return true;
			if (object.ReferenceEquals(map1, null))
				return false;
			if (object.ReferenceEquals(map2, null))
				return false;

			return map1.Equals(map2);
		}

		public static bool operator !=(MapFile map1, MapFile map2)
		{
			if (object.ReferenceEquals(map1, map2))
				return false;
			if (object.ReferenceEquals(map1, null))
				return true;
			if (object.ReferenceEquals(map2, null))
				return true;
			return !map1.Equals(map2);
		}

		#endregion

		#region System.IComparable<MapFile> Members

		public int CompareTo(MapFile other)
		{
			// A null other throws here instead of sorting first.
			return this.name.CompareTo(other.name);
		}

		#endregion

	}
}

using System.IO;
using System.Collections.Generic;
using Zenvodor.Utilities;
using Zenvodor.AO.Xml;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
    /// <summary>
    /// Container class for a Map.
    /// </summary>
    public class Map
    {
        private XmlFile xmlFile;
        private DirectoryInfo dirInfo;
        private IAOElement rkElement;
        private IAOElement slElement;
        private List<MapFile> files;

        internal Map()
        {
            this.xmlFile = null;
            this.dirInfo = null;
        }

        /// <summary>
        /// Creates an instance from a <see cref="XmlFile"/>.
        /// </summary>
        /// <param name="xmlFile">The preference file.</param>
        public Map(XmlFile xmlFile)
        {
            this.xmlFile = xmlFile;

            // Set the paths.
            this.dirInfo = new DirectoryInfo(GetPath(this.xmlFile.FileInfo.Directory.Parent.FullName, "Default"));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Map"/> class with the specified paths.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="map">The map.</param>
        public Map(string path, string map)
        {
            // When the map folder does not exist, both xmlFile and dirInfo stay null, and the
            // element properties then return null.
            if (Directory.Exists(GetPath(path, map)))
            {
                this.xmlFile = Prefs.Read(path);
                this.dirInfo = new DirectoryInfo(GetPath(path, map));
            }
        }

        /// <summary>
        /// Returns the full path from the specified map.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="map">The map.</param>
        /// <returns></returns>
        public static string GetPath(string path, string map)
        {
            // Example: path "C:\AO" and map "Default" give
            // "C:\AO\cd_image\textures\PlanetMap\Default".
            return Path.Combine(path, "cd_image", "textures", "PlanetMap", map);
        }

        /// <summary>
        /// Returns the full path to the specified file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="map">The map.</param>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        public static string GetFile(string path, string map, string file)
        {
            return Path.Combine(GetPath(path, map), file);
        }

        /// <summary>
        /// Returns a list of the Map's at the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static string[] List(string path)
        {
            // Validate the directory.
            DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(path, "cd_image", "textures", "PlanetMap"));
            // Null, not an empty array, is returned both here and when there are no subfolders.
            if (!dirInfo.Exists)
                return null;

            // Retrieve all the sub-directories.
            DirectoryInfo[] dirInfos = dirInfo.GetDirectories();
            if (dirInfos.Length > 0)
            {
                string[] items = new string[dirInfos.Length];
                for (int i = 0; i < dirInfos.Length; i++)
                    items[i] = dirInfos[i].Name;
                return items;
            }
            // Nothing to return.
            return null;
        }

        /// <summary>
        /// Returns a list of the Map files at the specified path.
        /// </summary>
        /// <param name="dirInfo">The <see cref="DirectoryInfo"/>.</param>
        /// <returns></returns>
        public static string[] GetFiles(DirectoryInfo dirInfo)
        {
            // Null is returned for a missing folder and also when no matching files exist.
            if (!dirInfo.Exists)
                return null;

            // Only the top level is searched. A three-letter extension pattern in .NET also
            // matches longer extensions that begin with "txt".
            FileInfo[] fileInfos = dirInfo.GetFiles("*.txt");

            // Retrieve the names of the files.
            if (fileInfos.Length > 0)
            {
                string[] items = new string[fileInfos.Length];
                for (int i = 0; i < fileInfos.Length; i++)
                    items[i] = fileInfos[i].Name;
                return items;
            }
            // Nothing to return.
            return null;
        }

        /// <summary>
        /// Gets a list of the available <see cref="MapFile"/>'s.
        /// </summary>
        public List<MapFile> Files
        {
            get
            {
                if (this.files == null)
                {
                    this.files = new List<MapFile>();
                    // The list is built once and cached. Files that MapFile does not accept as
                    // valid are left out; without a map folder the list stays empty.
                    if (this.dirInfo == null || !this.dirInfo.Exists)
                        return this.files;
                    foreach (FileInfo child in this.dirInfo.GetFiles("*.txt"))
                    {
                        MapFile file = MapFile.Read(child);
                        if (file.IsValid)
                            this.files.Add(file);
                    }
                }
                return this.files;
            }
        }

        /// <summary>
        /// Gets or sets the name of the Rubi-Ka map file.
        /// </summary>
        public string RubiKa
        {
            get
            {
                // The element is looked up once and cached. Without a file or root, null is
                // returned and the lookup is tried again on the next call.
                if (this.rkElement == null)
                {
                    if (this.xmlFile == null || this.xmlFile.Root == null)
                        return null;

                    this.rkElement = this.xmlFile.Root.GetElement("PlanetMapIndexFile");
                    if (this.rkElement == null)
                        return null;
                }
                // The stored value is quoted; callers see and pass the bare file name.
                return XmlFile.StripQuotes(this.rkElement.Value);
            }
            set
            {
                if (this.rkElement == null)
                {
                    if (this.xmlFile == null || this.xmlFile.Root == null)
                        return;

                    this.rkElement = this.xmlFile.Root.GetElement("PlanetMapIndexFile");
                    // When no PlanetMapIndexFile element exists the setter does nothing, and no
                    // element is created.
                    if (this.rkElement == null)
                        return;
                }
                this.rkElement.Value = XmlFile.AddQuotes(value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the Shadowlands map file.
        /// </summary>
        public string Shadowlands
        {
            get
            {
                if (this.slElement == null)
                {
                    if (this.xmlFile == null || this.xmlFile.Root == null)
                        return null;

                    // This follows the same lookup and caching rules as RubiKa, using the
                    // ShadowlandMapIndexFile element.
                    this.slElement = this.xmlFile.Root.GetElement("ShadowlandMapIndexFile");
                    if (this.slElement == null)
                        return null;
                }
                return XmlFile.StripQuotes(this.slElement.Value);
            }
            set
            {
                if (this.slElement == null)
                {
                    if (this.xmlFile == null || this.xmlFile.Root == null)
                        return;

                    this.slElement = this.xmlFile.Root.GetElement("ShadowlandMapIndexFile");
                    if (this.slElement == null)
                        return;
                }
                this.slElement.Value = XmlFile.AddQuotes(value);
            }
        }
    }   // Map
}   // Zenvodor.AO

using System;
using System.IO;
using System.Collections.Generic;
using Zenvodor.Utilities;
using Zenvodor.AO.Xml;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
    /// <summary>
    /// Container class for a Gui.
    /// </summary>
    public class Gui
    {
        private XmlFile xmlFile;
        private IAOElement nameElement;
        private IAOElement skinElement;
        private DirectoryInfo dirInfo;
        private XmlFile mainPrefs;
        private XmlFile loginPrefs;
        private XmlFile charPrefs;
        private XmlFile textColors;

        /// <summary>
        /// Both fields stay null here, and only Default fills in dirInfo. The preference-file
        /// accessors need dirInfo set before they are used, and Name returns null when there is no
        /// xmlFile.
        /// </summary>
        internal Gui()
        {
            this.xmlFile = null;
            this.dirInfo = null;
        }

        /// <summary>
        /// Creates an instance from a <see cref="XmlFile"/>.
        /// </summary>
        /// <param name="xmlFile">The preference file.</param>
        public Gui(XmlFile xmlFile)
        {
            // This must be assigned before Name is read below, because Name looks up the GUIName
            // element in this file.
            this.xmlFile = xmlFile;

            // We look for the gui in the Gui.xml file.
            // In case it's empty we use "Default". (pre-TOTD)
            string name = this.Name;
            // A missing or empty GUIName falls back to the "Default" folder. The game path is
            // taken as the parent of the preference file's folder. For example, a file in
            // C:\AO\Prefs gives C:\AO\cd_image\gui\<name>.
            if (string.IsNullOrEmpty(name))
                name = "Default";

            // Set the paths.
            this.dirInfo = new DirectoryInfo(GetPath(this.xmlFile.FileInfo.Directory.Parent.FullName, name));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Gui"/> class based on the specified path and gui.
        /// </summary>
        /// <param name="path">The game-path.</param>
        /// <param name="gui">The gui.</param>
        public Gui(string path, string gui)
        {
            // Check paths.
            if (IsValid(path, gui))
            {
                // When the gui folder does not exist, both xmlFile and dirInfo stay null. Callers
                // should check DirInfo before using the instance.
                this.xmlFile = Prefs.Read(path);
                this.dirInfo = new DirectoryInfo(GetPath(path, gui));
            }
        }

        /// <summary>
        /// Return the path to the Default gui.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static Gui Default(string path)
        {
            Gui gui = new Gui();
            gui.dirInfo = new DirectoryInfo(GetPath(path, "Default"));
            return gui;
        }

        /// <summary>
        /// Returns a <see cref="DirectoryInfo"/> for this Gui.
        /// </summary>
        public DirectoryInfo DirInfo
        {
            get { return this.dirInfo; }
        }

        /// <summary>
        /// Determines whether the specified path and gui are valid.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="gui">The gui.</param>
        /// <returns>
        /// 	<c>true</c> if the specified path and gui are valid; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValid(string path, string gui)
        {
            // Only the folder's existence is checked, not its contents.
            return Directory.Exists(GetPath(path, gui));
        }

        /// <summary>
        /// Determines whether the specified gui is valid.
        /// </summary>
        /// <param name="gui">The gui.</param>
        /// <returns>
        /// 	<c>true</c> if the specified gui is valid; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValid(Gui gui)
        {
            // This throws when dirInfo is null, as on an instance built from a path whose gui
            // folder was missing.
            return gui.dirInfo.Exists;
        }

        /// <summary>
        /// Returns the full path to the specified file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="gui">The gui.</param>
        /// <param name="file">The file.</param>
        /// <returns></returns>
        public static string GetFile(string path, string gui, string file)
        {
            return Path.Combine(GetPath(path, gui), file); 
        }

        /// <summary>
        /// Returns the full path from the specified gui.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="gui">The gui.</param>
        /// <returns></returns>
        public static string GetPath(string path, string gui)
        {
            // Example: path "C:\AO" and gui "Default" give "C:\AO\cd_image\gui\Default".
            return Path.Combine(path, "cd_image", "gui", gui);
        }

        /// <summary>
        /// Returns a list of the Gui's at the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static string[] List(string path)
        {
            // Validate the directory.
            DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(path, "cd_image", "gui"));
            // Null, not an empty array, is returned both here and when there are no subfolders, so
            // callers must test for null.
            if (!dirInfo.Exists)
                return null;

            // Retrieve all the sub-directories.
            DirectoryInfo[] dirInfos = dirInfo.GetDirectories();
            if (dirInfos.Length > 0)
            {
                string[] items = new string[dirInfos.Length];
                for(int i=0; i<dirInfos.Length; i++)
                    items[i] = dirInfos[i].Name;
                return items;
            }
            // Nothing to return.
            return null;
        }
        /// <summary>
        /// Gets the main preferences <see cref="XmlFile"/>.
        /// </summary>
        /// <value>The main preferences.</value>
        public XmlFile MainPrefs
        {
            get
            {
                // The file is read once and cached, so later changes on disk are not seen by this
                // instance. The same holds for the other preference files below.
                if (this.mainPrefs == null)
                {
                    this.mainPrefs = new XmlFile();
                    this.mainPrefs.Read(Path.Combine(this.dirInfo.FullName, "MainPrefs.xml"));
                }
                return this.mainPrefs;
            }
        }

        /// <summary>
        /// Gets the login preferences <see cref="XmlFile"/>.
        /// </summary>
        /// <value>The login prefs.</value>
        public XmlFile LoginPrefs
        {
            get
            {
                if (this.loginPrefs == null)
                {
                    this.loginPrefs = new XmlFile();
                    this.loginPrefs.Read(Path.Combine(this.dirInfo.FullName, "LoginPrefs.xml"));
                }
                return this.loginPrefs;
            }
        }

        /// <summary>
        /// Gets the character preferences <see cref="XmlFile"/>.
        /// </summary>
        /// <value>The character prefs.</value>
        public XmlFile CharPrefs
        {
            get
            {
                if (this.charPrefs == null)
                {
                    this.charPrefs = new XmlFile();
                    this.charPrefs.Read(Path.Combine(this.dirInfo.FullName, "CharPrefs.xml"));
                }
                return this.charPrefs;
            }
        }

        /// <summary>
        /// Gets the text colors <see cref="XmlFile"/>.
        /// </summary>
        /// <value>The text colors.</value>
        public XmlFile TextColors
        {
            get
            {
                if (this.textColors == null)
                {
                    this.textColors = new XmlFile();
                    this.textColors.Read(Path.Combine(this.dirInfo.FullName, "TextColors.xml"));
                }
                return this.textColors;
            }
        }

        /// <summary>
        /// Gets or sets the name of the gui.
        /// </summary>
        public string Name
        {
            get
            {
                if (this.nameElement == null)
                {
                    // Nothing is cached on this path, so a later call tries the lookup again.
                    if (this.xmlFile == null || this.xmlFile.Root == null)
                        return null;

                    // GetElement searches the tree depth-first and returns the first element with
                    // this name.
                    this.nameElement = this.xmlFile.Root.GetElement("GUIName");
                    if (this.nameElement == null)
                        return null;
                }
                // Quotes are stripped on read and added back on write, so callers work with the
                // bare name.
                return XmlFile.StripQuotes(this.nameElement.Value);
            }
            set
            {
                // When the element cannot be found the setter does nothing; no GUIName element is
                // created.
                if (this.nameElement == null)
                {
                    if (this.xmlFile == null || this.xmlFile.Root == null)
                        return;

                    this.nameElement = this.xmlFile.Root.GetElement("GUIName");
                    if (this.nameElement == null)
                        return;
                }
                this.nameElement.Value = XmlFile.AddQuotes(value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the skin file.
        /// </summary>
        public string SkinFile
        {
            get
            {
                if (this.skinElement == null)
                {
                    if (this.xmlFile == null || this.xmlFile.Root == null)
                        return null;

                    this.skinElement = this.xmlFile.Root.GetElement("GUISkin");
                    if (this.skinElement == null)
                        return null;
                }
                // Trim removes every leading and trailing double quote, unlike Name, which uses
                // StripQuotes. For example, "\"Skin\"" gives Skin.
                return this.skinElement.Value.Trim('"');
            }
            set
            {
                if (this.skinElement == null)
                {
                    if (this.xmlFile == null || this.xmlFile.Root == null)
                        return;

                    this.skinElement = this.xmlFile.Root.GetElement("GUISkin");
                    if (this.skinElement == null)
                        return;
                }
                // The value is wrapped in double quotes to match the stored form. A null value
                // becomes a pair of empty quotes, because string concatenation treats null as
                // empty.
                this.skinElement.Value = '"' + value + '"';
            }
        }
    }   // Gui
}   // Zenvodor.AO

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Zenvodor.Utilities;

namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents the GUI folder.
	/// </summary>
	public class Gui
	{
		#region Private fields

		private XmlFile xmlFile;
		private DirectoryInfo dirInfo;

		private XmlFile mainPrefs;
		private XmlFile loginPrefs;
		private XmlFile charPrefs;
		private XmlFile textColors;

		private string name;
		#endregion

		#region Constructor

		internal Gui()
		{
			xmlFile = null;
			dirInfo = null;
			name = null;
		}
		/// <summary>
		/// Initializes an instance of the <see cref="Zenvodor.FC.AO.Gui"/> class.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <param name="xmlFile">The Prefs.xml file found in the installation path.</param>
		public Gui(string path, XmlFile xmlFile)
		{
			this.xmlFile = xmlFile;
			name = "Default";
			// GUIName is optional; without it the folder name stays "Default", which GetPath
			// resolves under cd_image rather than the prefs GUI folder.
			XmlElement element = this.xmlFile.GetElement("Value", "GUIName");
			if (element != null)
				name = XmlFile.StripQuotes(element.GetAttribute("value"));
			
			FileInfo fileInfo = new FileInfo(this.xmlFile.FileName);
			// Only the folder path is derived here; none of the preference files is loaded until
			// its property is first read.
			dirInfo = new DirectoryInfo(GetPath(path, name));
		}
		/// <summary>
		/// Initializes an instance of the <see cref="Zenvodor.FC.AO.Gui"/> class.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <param name="gui">The name of the GUI folder.</param>
		public Gui(string path, string gui)
		{
			// When the folder does not exist every field stays null, so DirInfo, Name and the
			// preference properties must not be relied on for that instance.
			if (IsValid(path, gui))
			{
				xmlFile = Prefs.Read(path);
				dirInfo = new DirectoryInfo(GetPath(path, gui));
				name = gui;
			}
		}
		/// <summary>
		/// Returns an instance of the <see cref="Zenvodor.FC.AO.Gui"/> class.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <returns>An instance of the <see cref="Zenvodor.FC.AO.Gui"/> class, that represents the Default GUI folder.</returns>
		public static Gui Default(string path)
		{
			// Uses the internal constructor so no Prefs.xml is read; xmlFile stays null for this
			// instance.
			Gui gui = new Gui();
			gui.name = "Default";
			gui.dirInfo = new DirectoryInfo(GetPath(path, "Default"));

			return gui;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the <see cref="System.IO.DirectoryInfo"/> object.
		/// </summary>
		public DirectoryInfo DirInfo
		{
			get { return dirInfo; }
		}

		#endregion

		#region Check methods

		/// <summary>
		/// Determines whether the GUI folder exists and is valid.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <param name="gui">The name of the GUI folder.</param>
		/// <returns><c>true</c> if the folder exists and is valid, otherwise <c>false</c>.</returns>
		public static bool IsValid(string path, string gui)
		{
			return Directory.Exists(GetPath(path, gui));
		}

		/// <summary>
		/// Determines whether the GUI folder exists and is valid.
		/// </summary>
		/// <param name="gui">A <see cref="Zenvodor.FC.AO.Gui"/> object.</param>
		/// <returns><c>true</c> if the folder exists and is valid, otherwise <c>false</c>.</returns>
		public static bool IsValid(Gui gui)
		{
			// Throws if the instance was built for a missing folder, since dirInfo is then null.
			return gui.dirInfo.Exists;
		}

		#endregion

		#region Path methods

		/// <summary>
		/// Returns the full path of a file in the GUI folder.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <param name="gui">The name of the GUI folder.</param>
		/// <param name="file">The name of the file with extention where applicable.</param>
		/// <returns>The full path to <paramref name="file"/> in <paramref name="gui"/>.</returns>
		public static string GetFile(string path, string gui, string file)
		{
			return System.IO.Path.Combine(GetPath(path, gui), file);
		}

		/// <summary>
		/// Returns the path of the GUI folder name.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <param name="gui">The name of the GUI folder.</param>
		/// <returns>The full path of <paramref name="gui"/>.</returns>
		public static string GetPath(string path, string gui)
		{
			// "Default" always lives under the install's cd_image folder, never under the per-user
			// prefs location.
			if (gui == "Default")
				return Zenvodor.Utilities.Path.Combine(path, "cd_image", "GUI", gui);
			return System.IO.Path.Combine(GetBasePath(path), gui);
		}

		/// <summary>
		/// Return the path of the GUI folder.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <returns>The full path of the GUI folder.</returns>
		private static string GetBasePath(string path)
		{
			string prefsPath = Prefs.GetBasePath(path);
			string newpath = System.IO.Path.Combine(prefsPath, "GUI");
			// Falls back to the install's own GUI folder when the prefs location has no GUI
			// folder, so custom skins may come from either place.
			if (!Directory.Exists(newpath))
				newpath = Zenvodor.Utilities.Path.Combine(path, "cd_image", "GUI");
			return newpath;
		}

		/// <summary>
		/// Returns all installed GUI folders.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <returns>All installed GUI folder names.</returns>
		public static string[] List(string path)
		{
			// Null rather than an empty array signals a missing path or GUI folder; callers must
			// check for it.
			if (string.IsNullOrEmpty(path))
				return null;

			DirectoryInfo dirInfo = new DirectoryInfo(GetBasePath(path));
			if (!dirInfo.Exists)
				return null;

			List<string> names = new List<string>();
			DirectoryInfo[] dirs = dirInfo.GetDirectories();
			foreach (DirectoryInfo d in dirs)
				names.Add(d.Name);
			// "Default" is listed first even though it lives elsewhere, so it is always offered as
			// a choice.
			if (!names.Contains("Default"))
				names.Insert(0, "Default");
			return names.ToArray();
		}

		/// <summary>
		/// Creates the named GUI folder if it is absent. Throws on a null or empty path or name;
		/// otherwise returns true whether or not the folder was new.
		/// </summary>
		public static bool CreateDirectory(string path, string gui)
		{
			if (string.IsNullOrEmpty(path))
				throw new ArgumentNullException("path");
			if (string.IsNullOrEmpty(gui))
				throw new ArgumentNullException("gui");

			// An existing folder is left untouched.
			if (IsValid(path, gui))
				return true;

			string newpath = GetPath(path, gui);
			Directory.CreateDirectory(newpath);
			return true;
		}

		#endregion

		#region Copy methods

		public static bool Copy(string path, string source, string destination)
		{
			return Copy(path, source, destination, null);
		}
		/// <summary>
		/// Copies files from one GUI folder to another, overwriting files already present. With no
		/// file names the whole source tree is copied; otherwise only the named top-level files are
		/// copied.
		/// </summary>
		public static bool Copy(string path, string source, string destination, string[] fileNames)
		{
			string sourcePath = GetPath(path, source);
			string destinationPath = GetPath(path, destination);

			// An empty array is treated the same as null and copies everything.
			if (fileNames == null || fileNames.Length < 1)
			{
				DirectoryInfo dirInfo = new DirectoryInfo(sourcePath);
				Copy(dirInfo, destinationPath);
			}
			else
			{
				foreach (string f in fileNames)
				{
					string sourceFile = System.IO.Path.Combine(sourcePath, f);
					string destinationFile = System.IO.Path.Combine(destinationPath, f);
					// Overwrites existing files; a missing source file or destination folder
					// throws.
					File.Copy(sourceFile, destinationFile, true);
				}
			}

			return true;
		}
		/// <summary>
		/// Recursive copy: files at this level first, then each subfolder is created and filled in
		/// turn.
		/// </summary>
		private static void Copy(DirectoryInfo source, string destination)
		{
			FileInfo[] fileList = source.GetFiles();
			foreach (FileInfo f in fileList)
			{
				string fileName = System.IO.Path.Combine(destination, f.Name);
				f.CopyTo(fileName, true);
			}
			DirectoryInfo[] dirList = source.GetDirectories();
			foreach (DirectoryInfo d in dirList)
			{
				string newpath = System.IO.Path.Combine(destination, d.Name);
				// Created before recursing, because CopyTo into a missing folder throws.
				Directory.CreateDirectory(newpath);
				Copy(d, newpath);
			}
		}

		#endregion

		#region XmlFile properties

		/// <summary>
		/// Gets MainPrefs.xml in the GUI folder.
		/// </summary>
		public XmlFile MainPrefs
		{
			// Loaded once on first read and cached; later changes on disk are not seen by this
			// instance.
			get
			{
				if (mainPrefs == null)
				{
					mainPrefs = new XmlFile();
					mainPrefs.Load(Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "MainPrefs.xml"));
				}
				return mainPrefs;
			}
		}
		/// <summary>
		/// Gets LoginPrefs.xml in the GUI folder.
		/// </summary>
		public XmlFile LoginPrefs
		{
			get
			{
				if (loginPrefs == null)
				{
					loginPrefs = new XmlFile();
					loginPrefs.Load(Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "LoginPrefs.xml"));
				}
				return loginPrefs;
			}
		}
		/// <summary>
		/// Gets CharPrefs.xml in the GUI folder.
		/// </summary>
		public XmlFile CharPrefs
		{
			get
			{
				if (charPrefs == null)
				{
					charPrefs = new XmlFile();
					charPrefs.Load(Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "CharPrefs.xml"));
				}
				return charPrefs;
			}
		}
		/// <summary>
		/// Gets TextColors.xml in the GUI folder.
		/// </summary>
		public XmlFile TextColors
		{
			// Same lazy, cached loading as the other preference files.
			get
			{
				if (textColors == null)
				{
					textColors = new XmlFile();
					textColors.Load(Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "TextColors.xml"));
				}
				return textColors;
			}
		}

		#endregion

		#region Name property

		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		#endregion

	}
}

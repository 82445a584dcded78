using System.IO;
using Zenvodor.Utilities;

namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents Prefs.xml.
	/// </summary>
	public class Prefs
	{
		/// <summary>
		/// Determines whether Prefs.xml is present in the path.
		/// </summary>
		/// <param name="path">A path that contain Prefs.xml.</param>
		/// <returns>true if Prefs.xml is found, otherwise false.</returns>
		public static bool IsValid(string path)
		{
			return File.Exists(System.IO.Path.Combine(GetPath(path), "Prefs.xml"));
		}
		/// <summary>
		/// Returns an XmlFile object that represents the Prefs.xml found at the specified path location.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <returns>An <see cref="XmlFile"/> object.</returns>
		public static XmlFile Read(string path)
		{
			XmlFile xmlFile = new XmlFile();
			string fileName = System.IO.Path.Combine(GetPath(path), "Prefs.xml");
			if (File.Exists(fileName))
				xmlFile.Load(fileName);
			else
			{
				// With no Prefs.xml, the Default GUI's MainPrefs is used but retargeted at the
				// expected Prefs.xml path, so a save writes it there.
				xmlFile = Gui.Default(path).MainPrefs;
				xmlFile.FileName = fileName;
			}
			return xmlFile;
		}
		/// <summary>
		/// Returns the full path of the Prefs folder.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <returns>The full path of the prefs folder.</returns>
		public static string GetPath(string path)
		{
			return System.IO.Path.Combine(GetBasePath(path), "Prefs");
		}
		/// <summary>
		/// Returns the path of the Prefs folder.
		/// </summary>
		/// <param name="path">The installation path of the game.</param>
		/// <returns>The full path of the prefs folder.</returns>
		public static string GetBasePath(string path)
		{
			// Per-user data takes priority over the install folder when the local app data folder
			// exists.
			string prefsPath = Zenvodor.Utilities.Path.GetLocalAppDataPath("Funcom", "Anarchy Online");
			if (Directory.Exists(prefsPath))
			{
				DirectoryInfo di = new DirectoryInfo(path);
				// The parent path is hashed with forward slashes, and the install folder's own
				// name is appended beneath that hash.
				string s = di.Parent.FullName.Replace('\\', '/');
				prefsPath = System.IO.Path.Combine(prefsPath, Zenvodor.Utilities.Path.GetHash(s));
				prefsPath = System.IO.Path.Combine(prefsPath, di.Name);
				return prefsPath;
			}
			// Without the per-user folder, prefs are expected inside the install folder itself.
			return path;
		}

	}
}

using System.Collections.Generic;
using System.IO;
using Zenvodor.AO.Xml;
using Zenvodor.Utilities;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
	/// <summary>
	/// Static functions related to preferences (Gui.Prefs, etc.).
	/// </summary>
	public class Prefs
	{
		public static bool IsValid(string path)
		{
			return File.Exists(Path.Combine(path, "Prefs", "Prefs.xml"));
		}
		
		public static XmlFile Read(string path)
		{
			XmlFile prefs = new XmlFile();
			string fileName = Path.Combine(path, "Prefs", "Prefs.xml");
			
			// When the file is missing or not well-formed, the defaults from Gui.Default stand in,
			// but FileInfo points at the expected path so a later Write writes the file there.
			if(!prefs.Read(fileName)) {
				prefs = Gui.Default(path).MainPrefs;
				prefs.FileInfo = new FileInfo(fileName);
			}
			return prefs;
		}
		
		public static string GetPath(string path)
		{
			return Path.Combine(path, "Prefs");
		}
		
		public static List<Account> GetAccounts(string path)
		{
			// Returns null, not an empty list, for an empty path or a missing Prefs folder;
			// callers must check for it.
			if(string.IsNullOrEmpty(path)) 
				return null;
		
			DirectoryInfo prefsDir = new DirectoryInfo(GetPath(path));
			if(!prefsDir.Exists)
				return null;
			
			List<Account> accounts = new List<Account>();
			// Every subfolder of Prefs is taken as an account, with no filter on its name.
			foreach (DirectoryInfo dir in prefsDir.GetDirectories()) {
				Account account = new Account(dir);
				accounts.Add(account);
			}
			
			return accounts;
		}
	}
}

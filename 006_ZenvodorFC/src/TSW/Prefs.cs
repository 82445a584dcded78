/*
 * Finds the game's preferences file in the Prefs folder under local app data. IsValid only reports
 * whether a matching file was found, and Read returns an empty document when none was found.
 */
using System.IO;
using System.Text.RegularExpressions;

using Zenvodor.Utilities;

namespace Zenvodor.FC.TSW
{
public class Prefs
{
	public static bool IsValid()
	{
		string file = GetFile();
		return !string.IsNullOrEmpty(file);
	}

	public static XmlFile Read()
	{
		XmlFile prefs = new XmlFile();
		string file = GetFile();
		if (File.Exists(file))
			prefs.Load(file);
		return prefs;
	}

	public static string GetPath()
	{
		string localAppDataPath = Zenvodor.Utilities.Path.GetLocalAppDataPath(@"Funcom", @"TSW");
		return System.IO.Path.Combine(localAppDataPath, @"Prefs");
	}

	private static string GetFile()
	{
		string file = string.Empty;
		Regex regex = new Regex(@"Prefs(_\d{1})?\.xml$", RegexOptions.IgnoreCase);
		foreach (string src in Directory.GetFiles(GetPath()))
		{
			// If several names match, such as Prefs.xml and Prefs_1.xml, the last one listed by
			// GetFiles is used.
			if (regex.IsMatch(src))
				file = src;
		}
		return file;
	}
}
}

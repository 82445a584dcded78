/*
 * Gives access to the game's GUI preference files. A Gui points at the Customized folder under
 * Data/Gui of the game path when built with a path, or at the Default folder when made by Default.
 * Each of the four XML properties loads its file from that folder on first use. After that it
 * returns the same cached document, so edits to it persist in memory.
 */
using System.IO;

using Zenvodor.Utilities;

namespace Zenvodor.FC.TSW
{
public class Gui
{
	/// <summary>The customized directory info for this GUI.</summary>
	private DirectoryInfo dirInfo;

	private XmlFile mainPrefs;
	private XmlFile loginPrefs;
	private XmlFile charPrefs;
	private XmlFile textColors;

	/// <summary>
	/// Leaves dirInfo null; Default assigns it right after this call.
	/// </summary>
	internal Gui()
	{
		dirInfo = null;
	}

	public Gui(string path)
	{
		// If the Customized folder does not exist, dirInfo stays null and DirInfo returns null for
		// this instance.
		if (IsValid(path))
			dirInfo = new DirectoryInfo(GetPath(path));
	}

	public static Gui Default(string path)
	{
		Gui gui = new Gui();
		gui.dirInfo = new DirectoryInfo(GetDefaultPath(path));
		return gui;
	}

	public DirectoryInfo DirInfo { get { return dirInfo; } }

	public static bool IsValid(string path)
	{
		return Directory.Exists(GetPath(path));
	}

	public static bool IsValid(Gui gui)
	{
		return gui.dirInfo.Exists;
	}

	/// <summary>Gets the path to a GUI XML file.</summary>
	/// <param name="path">The GUI customized path.</param>
	/// <param name="file">The GUI file.</param>
	/// <param name="copy">If true, the default file is copied when the customized file is missing.</param>
	/// <returns>The file path.</returns>
	public static string GetFile(string path, string file, bool copy)
	{
		string customFile = Zenvodor.Utilities.Path.Combine(GetPath(path), file);
		// The copy happens only when the customized file is missing, so existing customizations
		// are never replaced. The default file with the same name is used to seed it.
		if (copy && !File.Exists(customFile))
		{
			string defaultFile = Zenvodor.Utilities.Path.Combine(GetDefaultPath(path), file);
			System.IO.File.Copy(defaultFile, customFile);
		}
		return customFile;
	}

	public static string GetPath(string path)
	{
		// GetPath and GetDefaultPath differ only in their last folder, so a file name maps to the
		// same relative place in both.
		return Zenvodor.Utilities.Path.Combine(path, "Data", "Gui", "Customized");
	}
	public static string GetDefaultPath(string path)
	{
		return Zenvodor.Utilities.Path.Combine(path, "Data", "Gui", "Default");
	}

	public XmlFile MainPrefs
	{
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

	public XmlFile TextColors
	{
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
}
}

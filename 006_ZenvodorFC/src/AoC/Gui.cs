using System.IO;

namespace Zenvodor.FC.AoC
{
/// <summary>
/// Gives access to the game's customized interface folder, which may not exist yet, and its
/// colours file, loaded on first use.
/// </summary>
public class Gui
{
	private DirectoryInfo dirInfo;
	private XmlFile textColors;

	public Gui(string path)
		: this(new DirectoryInfo(Zenvodor.Utilities.Path.Combine(path, "Data", "Gui", "Customized")))
	{
	}

	private Gui(DirectoryInfo dirInfo)
	{
		this.dirInfo = dirInfo;
	}

	public static Gui Default(string path)
	{
		return new Gui(new DirectoryInfo(Zenvodor.Utilities.Path.Combine(path, "Data", "Gui", "Default")));
	}

	/// <summary>Gets TextColors.xml in the GUI folder; Exists tells whether it is there yet.</summary>
	public XmlFile TextColors
	{
		get
		{
			if (textColors == null)
			{
				textColors = new XmlFile();
				textColors.Load(System.IO.Path.Combine(dirInfo.FullName, "TextColors.xml"));
			}
			return textColors;
		}
	}
}
}

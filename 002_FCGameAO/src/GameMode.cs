/*
 * Implements the Anarchy Online game mode. It confirms the game folder, reads its prefs, builds
 * the current GUI from them and loads that GUI's text colors. Initialize must succeed before the
 * GUI, color and prefs members are used, because they rely on mGui and mPrefs, which start null.
 * CurrentGui changes and CreateGui both work against the stored game path.
 */
using System;
using System.Resources;
using Zenvodor.FC;
using Zenvodor.FC.AO;
using Zenvodor.Utilities;


namespace FCGame.AO
{
	public class GameMode : IGameMode, IDisposable
	{
		private Settings mSettings = new Settings();
		private XmlFile mPrefs = null;
		private Gui mGui = null;
		private TextColors mColors = new TextColors();
		private ColorCategories mCategories = null;

		#region IGameMode Members

		public string Name
		{
			get { return "Anarchy Online"; }
		}

		public string GameID
		{
			get { return "AO"; }
		}

		public string Path
		{
			get { return mSettings.GamePath; }
		}

		public bool SupportsGuiChange
		{
			get { return true; }
		}

		public string[] AvailableGuis
		{
			get { return Gui.List(Path); }
		}

		public string CurrentGui
		{
			get { return mGui.Name; }
			// Only a different name rebuilds mGui and reloads the colors. mGui must be replaced
			// first, because XmlFile reads from the new GUI.
			set
			{
				if (mGui.Name != value)
				{
					mGui = new Gui(Path, value);
					mColors.Load(XmlFile);
				}
			}
		}

		public XmlFile XmlFile
		{
			get { return mGui.TextColors; }
		}

		public TextColors Colors
		{
			get { return mColors; }
		}

		public IColorCategories Categories
		{
			get { return mCategories; }
		}

		public ResourceManager Resources
		{
			get { return Properties.Resources.ResourceManager; }
		}

		public bool Initialize(IniSection settings)
		{
			mSettings.Init(settings);
			mCategories = new ColorCategories();

			string path = mSettings.GamePath;
			// Confirm may change path through ref, and the setting is updated only when it
			// succeeds.
			if (GamePath.Confirm(ref path))
			{
				mSettings.GamePath = path;
			}
			else
			{
				return false;
			}
			if (!Prefs.IsValid(path))
			{
				return false;
			}
			mPrefs = Prefs.Read(path);
			mGui = new Gui(path, mPrefs);
			// The default file name is taken from the GUI that Gui.Default returns, and it is set
			// before Load.
			mColors.DefaultFileName = Gui.Default(path).TextColors.FileName;
			mColors.Load(XmlFile);
			return true;
		}

		public bool WritePrefs()
		{
			System.Xml.XmlElement node = mPrefs.GetElement("Value", "GUIName");
			// When no such element is found, nothing is saved and the method returns false.
			if (node != null)
			{
				node.Attributes["value"].Value = XmlFile.AddQuotes(mGui.Name);
				mPrefs.Save();
				return true;
			}
			return false;
		}

		public void Cleanup()
		{
			mCategories.Items.Clear();
			mCategories = null;
		}

		public void Dispose()
		{
			mGui = null;
			mPrefs = null;
		}

		#endregion

		public bool Browse()
		{
			string path = mSettings.GamePath;
			if (GamePath.Browse(ref path))
			{
				mSettings.GamePath = path;
				return true;
			}
			return false;
		}

		public bool CreateGui(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}
			// An existing valid GUI returns true with nothing copied. Otherwise a folder is
			// created and filled from "Default".
			if (Gui.IsValid(mSettings.GamePath, name))
			{
				return true;
			}
			if (!Gui.CreateDirectory(mSettings.GamePath, name))
			{
				return false;
			}
			return Gui.Copy(mSettings.GamePath, "Default", name);
		}

		public override string ToString()
		{
			return Name;
		}

		public bool SupportsSplitColors
		{
			get { return false; }
		}
	}
}

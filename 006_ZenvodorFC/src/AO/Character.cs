/*
 * Loads one character's folder of settings on demand. Each property builds its reader on first
 * access, then caches and returns the same object, so each file is read at most once per instance.
 * The ID comes from the folder name, and the installation path is taken from three folders above
 * it. Prefs falls back to the Default GUI's template when the character has no Prefs.xml.
 */
using System;
using System.IO;
using Zenvodor.AO;

namespace Zenvodor.FC.AO
{
	/// <summary>
	/// Represents a character.
	/// </summary>
	public class Character
	{
		private string topPath;
		private DirectoryInfo dirInfo;

		private uint id;
		public uint ID
		{
			get { return id; }
		}

		/// <summary>
		/// Initializes an instance of the <see cref="Character"/>.
		/// </summary>
		/// <param name="dirInfo">The <see cref="DirectoryInfo"/> object corresponding to the character's folder.</param>
		public Character(DirectoryInfo dirInfo)
		{
			// Kept only for Prefs, which passes it to Gui.Default as the installation path.
			this.topPath = dirInfo.Parent.Parent.Parent.FullName;
			this.dirInfo = dirInfo;
			// Drops the first four characters, e.g. a folder named "Char123456" gives "123456" and
			// an ID of 123456; a shorter name, a non-numeric tail or a value above uint.MaxValue
			// throws here.
			string s = this.dirInfo.Name.Substring(4);
			id = Convert.ToUInt32(s);
		}

		#region Chat

		private Chat chat;
		/// <summary>
		/// Gets the <see cref="Zenvodor.FC.AO.Chat"/> object.
		/// </summary>
		public Chat Chat
		{
			get
			{
				if (chat == null)
				{
					chat = new Chat();
					// Chat looks for Window* subfolders under Chat/Windows.
					chat.Read(Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "Chat"));
				}
				return chat;
			}
		}

		#endregion

		#region Containers

		private Containers containers;
		/// <summary>
		/// Gets the <see cref="Zenvodor.FC.AO.Containers"/> object.
		/// </summary>
		public Containers Containers
		{
			get
			{
				if (containers == null)
				{
					containers = new Containers();
					containers.Read(Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "Containers"));
				}
				return containers;
			}
		}

		#endregion

		#region DockAreas

		private DockAreas dockAreas;
		/// <summary>
		/// Gets the <see cref="Zenvodor.FC.AO.DockAreas"/> object.
		/// </summary>
		public DockAreas DockAreas
		{
			get
			{
				if (dockAreas == null)
				{
					dockAreas = new DockAreas();
					dockAreas.Read(Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "DockAreas"));
				}
				return dockAreas;
			}
		}
		#endregion

		#region Prefs

		private XmlFile prefs;
		public XmlFile Prefs
		{
			get
			{
				if (prefs == null)
				{
					string fileName = Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "Prefs.xml");
					prefs = new XmlFile();
					if (File.Exists(fileName))
						prefs.Load(fileName);
					else
					{
						// Gui.Default builds a new Gui each call, so this CharPrefs object is not
						// shared between characters; its FileName is then pointed at this
						// character's own Prefs.xml.
						prefs = Gui.Default(topPath).CharPrefs;
						prefs.FileName = fileName;
					}
				}
				return prefs;
			}
		}
		#endregion

		#region Char.cfg

		private CfgFile config;
		/// <summary>
		/// Gets the <see cref="Zenvodor.FC.CfgFile"/> object.
		/// </summary>
		public CfgFile Config
		{
			get
			{
				if (config == null)
				{
					config = new CfgFile();
					// A missing Char.cfg makes Read return false, which is ignored, so Config is
					// left with an empty Nodes dictionary.
					config.Read(Zenvodor.Utilities.Path.Combine(dirInfo.FullName, "Char.cfg"));
				}
				return config;
			}
		}
		#endregion

		#region IgnoreList

		private IgnoreList ignoreList;
		public IgnoreList IgnoreList
		{
			get
			{
				if (ignoreList == null)
				{
					ignoreList = new IgnoreList();
					// IgnoreList and TextMacros receive the folder itself and add their own file
					// names.
					ignoreList.Read(dirInfo.FullName);
				}
				return ignoreList;
			}
		}
		#endregion

		#region TextMacors

		private TextMacros textMacros;
		public TextMacros TextMacros
		{
			get
			{
				if (textMacros == null)
				{
					textMacros = new TextMacros();
					textMacros.Read(dirInfo.FullName);
				}
				return textMacros;
			}
		}
		#endregion

		public override string ToString()
		{
			if (id < 0)
				return base.ToString();
			return id.ToString();
		}
	}
}

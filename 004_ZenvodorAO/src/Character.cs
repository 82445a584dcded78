/*
 * Represents one character folder, whose ID comes from the folder name. Each kind of saved data is
 * loaded from that folder on demand: chat windows, containers, dock areas, Prefs.xml, Char.cfg,
 * the ignore list and the text macros. Each property creates its object and reads it once on first
 * access, then returns the cached instance, so all callers share one copy and its changes.
 */
using System;
using System.IO;
using Zenvodor.AO.Xml;
using Zenvodor.Utilities;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
	/// <summary>
	/// Contains settings and data of a character.
	/// </summary>
	public class Character
	{
		private DirectoryInfo dirInfo;
		private uint id;
		
		private Chat chat;
		private Containers containers;
		private DockAreas dockAreas;
		private XmlFile prefs;
		private CfgFile config;
		private IgnoreList ignoreList;
		private TextMacros textMacros;
		
		public Character(DirectoryInfo dirInfo)
		{
			this.dirInfo = dirInfo;
			// Drops the first four characters, so a folder named "Char12345" gives ID 12345; if
			// what remains is not a plain number, Convert throws.
			id = Convert.ToUInt32(this.dirInfo.Name.Substring(4));
		}
		
		public uint ID
		{
			get { return id; }
		}
		
		public Chat Chat
		{
			get
			{
				if(chat == null) {
					chat = new Chat();
					chat.Read(Path.Combine(dirInfo.FullName, "Chat"));
				}
				return chat;
			}
		}
		
		public Containers Containers
		{
			get
			{
				if(containers == null) {
					containers = new Containers();
					containers.Read(Path.Combine(dirInfo.FullName, "Containers"));
				}
				return containers;
			}
		}
		
		public DockAreas DockAreas
		{
			get
			{
				if(dockAreas == null) {
					dockAreas = new DockAreas();
					dockAreas.Read(Path.Combine(dirInfo.FullName, "DockAreas"));
				}
				return dockAreas;
			}
		}

		public XmlFile Prefs
		{
			get
			{
				if(prefs == null) {
					prefs = new XmlFile();
					prefs.Read(Path.Combine(dirInfo.FullName, "Prefs.xml"));
				}
				return prefs;
			}
		}
		
		public CfgFile Config
		{
			get
			{
				if(config == null) {
					config = new CfgFile();
					config.Read(Path.Combine(dirInfo.FullName, "Char.cfg"));
				}
				return config;
			}
		}
		
		public IgnoreList IgnoreList
		{
			get
			{
				if(ignoreList == null) {
					ignoreList = new IgnoreList();
					// IgnoreList and TextMacros are given the character folder itself and append
					// their own file names to it.
					ignoreList.Read(dirInfo.FullName);
				}
				return ignoreList;
			}
		}
		
		public TextMacros TextMacros
		{
			get
			{
				if(textMacros == null) {
					textMacros = new TextMacros();
					textMacros.Read(dirInfo.FullName);
				}
				return textMacros;
			}
		}
	}
}

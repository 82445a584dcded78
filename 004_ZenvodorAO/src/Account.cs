/*
 * Wraps one account folder and loads its Prefs.xml, Login.cfg and character subfolders the first
 * time each is asked for. Each property caches what it built, so later reads return the same
 * object and see any changes made through it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenvodor.AO.Xml;
using Zenvodor.Utilities;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
	public class Account
	{
		private DirectoryInfo dirInfo;
		private XmlFile prefs;
		private CfgFile config;
		private List<Character> characters;
		
		public Account(DirectoryInfo dirInfo)
		{
			this.dirInfo = dirInfo;
		}
		
		#region Properties
		
		public string Name
		{
			get { return dirInfo.Name; }
		}
		
		public XmlFile Prefs
		{
			get
			{
				// Read only on first use; a missing Prefs.xml still leaves an XmlFile with a null
				// Root, and the file is not tried again.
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
					config.Read(Path.Combine(dirInfo.FullName, "Login.cfg"));
				}
				return config;
			}
		}
		
		public List<Character> Characters
		{
			get
			{
				if(characters == null) {
					characters = new List<Character> ();
					// Only subfolders whose names start with "Char" become characters; Character
					// takes its ID from the rest of the folder name.
					DirectoryInfo[] charDirs = dirInfo.GetDirectories("Char*");
					foreach (DirectoryInfo charDir in charDirs) {
						Character character = new Character(charDir);
						characters.Add(character);
					}
				}
				return characters;
			}
		}
		
		#endregion

	}
}

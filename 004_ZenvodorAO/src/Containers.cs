/*
 * Loads the container files of one character folder: the bank, inventory and special actions files
 * by fixed name, and persistent bags, loot bags and shortcut bars by file-name pattern. Each file
 * becomes a ContainerBase subclass whose constructor reads its XML at once. Container then scans
 * an Archive root for its display name and dock area and marks itself old or stale by file age.
 * Read clears and refills the lists, so calling it again replaces them, and it counts old bags as
 * it goes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenvodor.AO.Xml;
using Zenvodor.Utilities;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
	/// <summary>
	/// Contains extra information about containers
	/// </summary>
	public class Containers {
		private Container bank;
		private Container inventory;
		private List<Container> bags = new List<Container>();
		/// <summary>
		/// The number of persistent bags older than Container.OldAge days, recomputed on each Read.
		/// </summary>
		private int oldBags;
		private List<Container> lootBags = new List<Container>();
		private Container specialActions;
		private List<ShortcutBar> shortcutBars = new List<ShortcutBar>();
		
		public Containers()
		{
		}
		
		public void Read(string path)
		{
			DirectoryInfo dirInfo = new DirectoryInfo(path);
			
			// A missing fixed-name file still yields a Container; FileInfo reports a last write
			// time far in the past for it, so it counts as old and stale.
			bank = new Container(Path.Combine(dirInfo.FullName, "Bank.xml"));
			inventory = new Container(Path.Combine(dirInfo.FullName, "Inventory.xml"));
			specialActions = new Container(Path.Combine(dirInfo.FullName, "SpecialActions.xml"));

			bags.Clear();
			oldBags = 0;
			
			// Persistent bags are the files whose names start with "Container_51017x"; loot bags
			// and shortcut bars are found by their own prefixes below.
			FileInfo[] persistentBags = dirInfo.GetFiles("Container_51017x*");
			foreach (FileInfo fileInfo in persistentBags) {
				Container bag = new Container(fileInfo.FullName);
				bags.Add(bag);
				if(bag.IsOld)
					++oldBags;
			}
			
			lootBags.Clear();
			
			FileInfo[] tempBags = dirInfo.GetFiles("TempContainer_*");
			foreach (FileInfo fileInfo in tempBags) {
				Container bag = new Container(fileInfo.FullName);
				lootBags.Add(bag);
			}
			
			shortcutBars.Clear();
			
			FileInfo[] shortcutBarInfos = dirInfo.GetFiles("ShortcutBar_*");
			foreach(FileInfo fileInfo in shortcutBarInfos) {
				ShortcutBar bar = new ShortcutBar(fileInfo.FullName);
				shortcutBars.Add(bar);
			}
		}

		#region Properties
		
		public Container Bank {
			get { return bank; }
		}
		
		public Container Inventory {
			get { return inventory; }
		}
		
		public List<Container> Bags {
			get { return bags; }
		}
		
		public int OldBags {
			get { return oldBags; }
		}
		
		public List<Container> LootBags {
			get { return lootBags; }
		}
		
		public Container SpecialActions {
			get { return specialActions; }
		}
		
		public List<ShortcutBar> ShortcutBars {
			get { return shortcutBars; }
		}
		
		#endregion
	}

	#region Container base class
	
	/// <summary>
	/// Shared base that opens the file and parses it as XML in the constructor, so subclass code
	/// sees xmlFile already read.
	/// </summary>
	public class ContainerBase {
		protected FileInfo fileInfo;
		protected XmlFile xmlFile = new XmlFile();

		public ContainerBase(string fileName)
		{
			this.fileInfo = new FileInfo(fileName);
			this.xmlFile.Read(fileInfo.FullName);
		}
	}
	
	#endregion
	
	#region Container class

	public class Container : ContainerBase {
		private string				name;
		private string				dockArea;
		private bool				isOld;
		private bool				isStale;

		/// <summary>
		/// Thresholds in whole days, shared by every container and checked only when a container is
		/// built, so a change affects only containers made afterwards.
		/// </summary>
		public static int			OldAge = 30;
		public static int			StaleAge = 90;

		public Container(string fileName) : base(fileName)
		{
			Parse();
		}
		
		protected virtual void Parse()
		{
			// Only whole days count: a file 30 days and 23 hours old has Days 30, which is not
			// above OldAge 30, so it is not old; at 31 days it is.
			TimeSpan fileAge = DateTime.UtcNow - fileInfo.LastWriteTimeUtc;
			isOld = (fileAge.Days > OldAge);
			isStale = (fileAge.Days > StaleAge);
			
			// Only an Archive root carries the items; any other root, or none, leaves Name and
			// DockArea null.
			ArchiveElement archive = xmlFile.Root as ArchiveElement;

			if(archive == null)
				return;
			
			foreach (IAOElement element in archive.Items) {
				ArchiveItem item = element as ArchiveItem;
				
				if(item != null) {
					// Items with other names are ignored, and if a name repeats, the last one
					// wins. Values are stored without their surrounding quotes.
					switch(item.Name) {
						case "container_name":
							name = XmlFile.StripQuotes(item.Value);
							break;
							
						case "DockableViewDockName":
							dockArea = XmlFile.StripQuotes(item.Value);
							break;
					}
				}
			}
		}
		
		#region Properties

		/// <summary>
		/// The file name with its extension, for example "Bank.xml".
		/// </summary>
		public string Id {
			get { return fileInfo.Name; }
		}
		
		public string Name {
			get { return name; }
		}
		
		public string DockArea {
			get { return dockArea; }
		}
		
		public bool IsOld {
			get { return isOld; }
		}
		
		public bool IsStale {
			get { return isStale; }
		}
        
        #endregion
	}
	
	#endregion
	
	#region ShortcutBar class
	
	/// <summary>
	/// Keeps only the file and its parsed XML; it exposes no values of its own.
	/// </summary>
	public class ShortcutBar : ContainerBase {
		public ShortcutBar(string fileName) : base(fileName)
		{
		}
		
		protected void Parse()
		{
			ArchiveElement archive = xmlFile.Root as ArchiveElement;

			if(archive == null)
				return;
			
			foreach (IAOElement element in archive.Items) {
				ArchiveItem item = element as ArchiveItem;
				
				if(item != null) {
					switch(item.Name) {
						case "":
							break;
					} //-switch
				} //-if ArchiveItem
			} //-for each child node
		} //-Parse()
	} //-class ShortcutBar
	
	#endregion
}

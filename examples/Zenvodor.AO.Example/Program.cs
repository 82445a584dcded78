/*
 * Walks one install folder through the Zenvodor.AO readers and prints a summary to the console:
 * each account and its characters, then the GUI in use, then every map folder and its files. Lists
 * returned as null are replaced by empty ones so the loops and joins still run, and Count and Join
 * reduce files and config nodes to one-line summaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenvodor.AO;
using Zenvodor.AO.Xml;

namespace Zenvodor.AO.Example
{
   /// <summary>
   /// Reads an Anarchy Online install folder (the first argument) and prints its accounts, their
   /// characters and what each holds, the GUI in use and the maps.
   /// </summary>
   public static class Program
   {
      public static void Main(string[] args)
      {
         // Without an argument the current folder is read.
         string path = args.Length > 0 ? args[0] : ".";
         // The full path is printed even when GamePath.IsValid fails; the note is only a marker
         // and reading goes on.
         Console.WriteLine("Install: " + System.IO.Path.GetFullPath(path) + (GamePath.IsValid(path) ? "" : " (no version.id)"));

         List<Account> accounts = Prefs.GetAccounts(path) ?? new List<Account>();
         foreach (Account account in accounts)
         {
            Console.WriteLine("Account {0}: {1} prefs, Login.cfg {2}", account.Name, Count(account.Prefs), Join(account.Config.Nodes));
            foreach (Character character in account.Characters)
               PrintCharacter(character);
         }

         // The GUI is built from the prefs that Prefs.Read returns for this install.
         Gui gui = new Gui(Prefs.Read(path));
         Console.WriteLine("GUI: {0} (skin {1}) in {2}; GUIs: {3}", gui.Name, gui.SkinFile, gui.DirInfo.FullName, string.Join(", ", Gui.List(path) ?? new string[0]));
         Console.WriteLine("  MainPrefs {0}, LoginPrefs {1}, CharPrefs {2} elements", Count(gui.MainPrefs), Count(gui.LoginPrefs), Count(gui.CharPrefs));

         foreach (string name in Map.List(path) ?? new string[0])
         {
            Map map = new Map(path, name);
            // A null GetFiles result prints as an empty list of files.
            Console.WriteLine("Map folder {0}: {1}; Rubi-Ka {2}, Shadowlands {3}", name,
               string.Join(", ", Map.GetFiles(new DirectoryInfo(Map.GetPath(path, name))) ?? new string[0]), map.RubiKa, map.Shadowlands);
            // A null CoordFile or FileInfo gives a null argument, which string.Format prints as
            // empty text.
            foreach (MapFile file in map.Files)
               Console.WriteLine("  {0} ({1}): {2} keys, coords {3}", file.Name, file.Type, file.Config.Nodes.Count, file.CoordFile?.FileInfo?.Name);
         }
      }

      private static void PrintCharacter(Character character)
      {
         Console.WriteLine("  Character {0}: {1} prefs, Char.cfg {2}", character.ID, Count(character.Prefs), Join(character.Config.Nodes));
         foreach (ChatWindow window in character.Chat.Windows)
         {
            // A chat window with no config root or no name element prints "?" instead of its name.
            IAOElement name = window.Config.Root?.GetElement("name");
            Console.WriteLine("    Chat window {0}: input history {1} lines", name == null ? "?" : XmlFile.StripQuotes(name.Value), Count(window.InputHistory));
         }

         Containers containers = character.Containers;
         PrintContainer("Bank", containers.Bank);
         PrintContainer("Inventory", containers.Inventory);
         PrintContainer("Special actions", containers.SpecialActions);
         foreach (Container bag in containers.Bags)
            PrintContainer("Bag", bag);
         foreach (Container bag in containers.LootBags)
            PrintContainer("Loot bag", bag);
         Console.WriteLine("    Old bags: {0}, shortcut bars: {1}", containers.OldBags, containers.ShortcutBars.Count);

         DockAreas dockAreas = character.DockAreas;
         PrintDockArea(dockAreas.RollupArea);
         PrintDockArea(dockAreas.PlanetMap);
         // The rollup area and planet map are printed first, then every area in Items in the
         // dictionary's order.
         foreach (DockArea area in dockAreas.Items.Values)
            PrintDockArea(area);

         Console.WriteLine("    Ignored ids: {0}", string.Join(", ", character.IgnoreList.Ids));
         foreach (TextMacro macro in character.TextMacros.Macros)
            Console.WriteLine("    Text macro " + macro);
      }

      private static void PrintContainer(string kind, Container container)
      {
         Console.WriteLine("    {0} {1}: \"{2}\" in {3}", kind, container.Id, container.Name, container.DockArea);
      }

      private static void PrintDockArea(DockArea area)
      {
         Console.WriteLine("    Dock area {0} (type {1}): {2}", area.Name, area.Type, string.Join(", ", area.Identities));
      }

      private static int Count(XmlFile file)
      {
         // Prefs files hold a Root, the others an Archive; a missing file has no root.
         if (file.Root is RootElement root)
            return root.Items.Count;
         if (file.Root is ArchiveElement archive)
            return archive.Items.Count;
         return 0;
      }

      private static string Join(Dictionary<string, string> nodes)
      {
         List<string> pairs = new List<string>();
         foreach (KeyValuePair<string, string> node in nodes)
            pairs.Add(node.Key + "=" + node.Value);
         // For nodes a=1 and b=2 this gives "{a=1; b=2}"; no nodes give "{}".
         return "{" + string.Join("; ", pairs) + "}";
      }
   }
}

/*
 * Walks through two game folders and prints what the Zenvodor.FC readers return for them. The
 * folders come from the first two arguments, or from relative stubs paths resolved against the
 * current directory. For the AO folder, it validates the path and reads Prefs. It then passes each
 * account directory's Char* folders to PrintCharacter, and lists maps, scripts and one parsed
 * shortcut item. It also saves a ScriptFile into a temp folder, lists it and deletes it. For the
 * TSW folder, it loads the GUI's text colours and fonts into the static TextColors and Fonts maps,
 * then prints each account's chat tabs. PrintCharacter writes every character's Char.cfg to the
 * same temp path, so each copy overwrites the one before.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Zenvodor.FC.Example
{
   /// <summary>
   /// Reads an Anarchy Online and a The Secret World game folder (by default the stand-ins in
   /// stubs/) and prints what Zenvodor.FC found. TSW's accounts live in the per-user folder,
   /// LocalApplicationData/Funcom/TSW/Prefs (under Mono, XDG_DATA_HOME).
   /// </summary>
   public static class Program
   {
      public static void Main(string[] args)
      {
         // GetFullPath resolves a relative path against the current working directory, not the
         // executable's folder.
         string ao = System.IO.Path.GetFullPath(args.Length > 0 ? args[0] : "stubs/AnarchyOnline");
         string tsw = System.IO.Path.GetFullPath(args.Length > 1 ? args[1] : "stubs/TheSecretWorld");
         // The temp folder has a fixed name, so every run and every character shares it.
         string temp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Zenvodor.FC.Example");

         Console.WriteLine("Anarchy Online: {0} (valid: {1})", ao, AO.GamePath.IsValid(ao));
         XmlFile prefs = AO.Prefs.Read(ao);
         string perUser = Zenvodor.Utilities.Path.GetLocalAppDataPath("Funcom", "Anarchy Online");
         // The Directory.Exists check only picks the wording of the message; the Prefs file was
         // already read above.
         Console.WriteLine("Prefs ({0} {1}): {2}", perUser, Directory.Exists(perUser) ? "exists: per-user layout" : "is absent: install-folder layout", prefs.FileName);
         // Each subfolder of the Prefs path is treated as an account. GetDirectories throws if
         // that path does not exist.
         foreach (DirectoryInfo account in new DirectoryInfo(AO.Prefs.GetPath(ao)).GetDirectories())
         {
            foreach (DirectoryInfo folder in account.GetDirectories("Char*"))
            {
               PrintCharacter(account.Name, new AO.Character(folder), temp);
            }
         }

         AO.Map prefsMap = new AO.Map(prefs);
         Console.WriteLine("Maps (Prefs: Rubi-Ka {0}, Shadowlands {1}):", prefsMap.RubiKa, prefsMap.Shadowlands);
         // The ?? fallback makes the loop run zero times when List returns null.
         foreach (AO.Map map in AO.Map.List(ao) ?? new List<AO.Map>())
         {
            foreach (AO.MapFile file in map.Files)
            {
               Console.WriteLine("  {0}: {1} ({2}), coords {3}", file.FileName, file.Name, file.Type, file.CoordFile.FileName);
               foreach (AO.MapFile.MapData data in file.DataFiles)
               {
                  Console.WriteLine("    data file {0}, texture {1}, size {2}x{3}", data.FileName, data.TextureSize, data.Size.Width, data.Size.Height);
               }
            }
         }

         Console.WriteLine("Scripts:");
         foreach (ScriptFile script in AO.Script.List(ao) ?? new List<ScriptFile>())
         {
            Console.WriteLine("  {0}: {1} line(s)", script.Name, script.Lines.Length);
         }
         // Script here is the Zenvodor.FC type, not AO.Script, so the same folder is read a second
         // time with a different reader.
         foreach (Script script in Script.List(ao) ?? new List<Script>())
         {
            // Lines[Count - 1] needs at least one line per script; an empty script would make the
            // indexer throw.
            Console.WriteLine("  {0} read as Script: {1} line(s), last: {2}", script.Name, script.Lines.Count, script.Lines[script.Lines.Count - 1]);
         }
         ScriptFile saved = new ScriptFile(temp, "example");
         saved.Content = "/s Saved by the example";
         saved.Save();
         // Indexing [0] relies on the file saved just above being the first one that List finds.
         Console.WriteLine("  saved {0}: {1}", saved.Name, ScriptFile.List(temp)[0].Content);
         saved.Delete();
         // List is called a second time only when the first call returned a non-null list; null
         // counts as 0.
         Console.WriteLine("  deleted, scripts left in {0}: {1}", ScriptFile.GetPath(temp), ScriptFile.List(temp) == null ? 0 : ScriptFile.List(temp).Count);

         AO.ShortcutItem item = new AO.ShortcutItem("Identity(57008,87)", "IPoint(0,7)");
         Console.WriteLine("Shortcut item: {0} {1} on bar {2}, slot {3}", item.Type, item.Id, item.Bar, item.Slot);

         Console.WriteLine();
         Console.WriteLine("The Secret World: {0} (valid: {1})", tsw, TSW.GamePath.IsValid(tsw));
         Console.WriteLine("Prefs: " + TSW.Prefs.Read().FileName);
         TSW.Gui gui = TSW.Gui.Default(tsw);
         TextColors.Load(gui.TextColors);
         Console.WriteLine("Text colours of " + gui.TextColors.FileName + ":");
         foreach (KeyValuePair<string, System.Drawing.Color> color in TextColors.Map)
         {
            // Masking with 0xFFFFFF drops the alpha byte. Opaque red, 0xFFFF0000, prints as
            // #FF0000, and X6 pads shorter values to six digits.
            Console.WriteLine("  {0} = #{1:X6}", color.Key, color.Value.ToArgb() & 0xFFFFFF);
         }
         // Fonts.xml is looked up directly inside the default GUI's folder.
         Fonts.Load(System.IO.Path.Combine(gui.DirInfo.FullName, "Fonts.xml"));
         Console.WriteLine("Fonts (resources: {0}):", string.Join(", ", Fonts.Files));
         foreach (Font font in Fonts.Map.Values)
         {
            Console.WriteLine("  {0}: {1} {2}{3}, {4}{5}, antialiasing {6}", font.Name, font.Face, font.Size, font.Scaled ? " scaled" : "", font.Weight, font.Italic ? " italic" : "", font.AntiAliasing);
         }
         foreach (TSW.Account account in TSW.Account.List() ?? new List<TSW.Account>())
         {
            foreach (TSW.Character character in account.Characters)
            {
               Console.WriteLine("Account {0}, character {1}, chat windows: {2}", account, character, character.Chat.Windows.Count);
               foreach (TSW.ChatWindow window in character.Chat.Windows)
               {
                  foreach (TSW.ChatTab tab in window.Tabs)
                  {
                     Console.WriteLine("  tab {0}: channels {1} (ids {2})", tab, string.Join(", ", tab.ChannelNames), string.Join(", ", tab.ChannelIDs));
                  }
               }
            }
         }
      }

      /// <summary>
      /// Prints the character's chat windows, containers, dock areas, ignore list, macros, prefs
      /// and Char.cfg entries. It then writes a copy of Char.cfg and counts the copy's lines.
      /// </summary>
      private static void PrintCharacter(string account, AO.Character character, string temp)
      {
         Console.WriteLine("Account {0}, character {1}:", account, character);
         foreach (AO.ChatWindow window in character.Chat.Windows)
         {
            // A chat window is identified by the name of the folder that holds its config file.
            Console.WriteLine("  chat window {0}, {1} input line(s)", new FileInfo(window.Config.FileName).Directory.Name, window.InputHistory.GetElementsByTagName("TextLine").Count);
         }
         Zenvodor.AO.Containers containers = character.Containers;
         Console.WriteLine("  containers: bank {0}, inventory {1}, special actions {2}, {3} bag(s), {4} loot bag(s), {5} shortcut bar(s)", containers.Bank.Name, containers.Inventory.Name, containers.SpecialActions.Name, containers.Bags.Count, containers.LootBags.Count, containers.ShortcutBars.Count);
         foreach (Zenvodor.AO.Container bag in containers.Bags)
         {
            Console.WriteLine("    bag {0}: {1}, docked in {2}", bag.Id, bag.Name, bag.DockArea);
         }
         // Items holds the named dock areas. The rollup area and planet map are separate
         // properties, printed afterwards.
         foreach (Zenvodor.AO.DockArea area in character.DockAreas.Items.Values)
         {
            Console.WriteLine("  dock area {0}: {1}", area.Name, string.Join(", ", area.Identities));
         }
         Console.WriteLine("  rollup area: {0}; planet map: {1}", string.Join(", ", character.DockAreas.RollupArea.Identities), string.Join(", ", character.DockAreas.PlanetMap.Identities));
         Console.WriteLine("  ignored ids: " + string.Join(", ", character.IgnoreList.Ids));
         foreach (AO.TextMacro macro in character.TextMacros.Macros)
         {
            Console.WriteLine("  text macro " + macro);
         }
         Console.WriteLine("  prefs: {0}, {1} value(s)", character.Prefs.FileName, character.Prefs.GetElementsByTagName("Value").Count);
         foreach (KeyValuePair<string, string> node in character.Config.Nodes)
         {
            Console.WriteLine("  Char.cfg: {0} = {1}", node.Key, node.Value);
         }
         // CreateDirectory does nothing if the folder already exists, so it is safe to call once
         // per character.
         Directory.CreateDirectory(temp);
         string copy = System.IO.Path.Combine(temp, "Char.cfg");
         character.Config.Write(copy);
         // Reading the copy back shows how many lines Config.Write produced.
         Console.WriteLine("  Char.cfg written to {0}: {1} line(s)", copy, File.ReadAllLines(copy).Length);
      }
   }
}

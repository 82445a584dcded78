/*
 * Tests the FC readers and writers for the AO and TSW folders and for scripts, fonts, text colours
 * and cfg files. The constructor finds the nearest "stubs" folder above the test binaries, copies
 * its three trees into a fresh temp folder and points XDG_DATA_HOME at the per-user copy. Dispose
 * restores the variable and deletes the folder. xUnit makes a new instance for each test, so every
 * test starts from unmodified copies and may write to them. Fonts and TextColors keep loaded data
 * in static maps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace Zenvodor.FC.Tests
{
   /// <summary>
   /// Each test works on copies of the stand-ins (stubs/) in a temp folder, with LocalApplicationData
   /// (XDG_DATA_HOME under Mono) pointed at the copy of TSW's per-user folder.
   /// </summary>
   public class FCTests : IDisposable
   {
      /// <summary>
      /// A GUID in "N" form gives each instance a new folder name; the first Copy creates the
      /// folder.
      /// </summary>
      private readonly string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
      private readonly string ao, tsw, share;
      /// <summary>
      /// Field initializers run before the constructor body, so this keeps the value from before
      /// the override, possibly null; Dispose passes it back, and null removes the variable again.
      /// </summary>
      private readonly string xdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

      public FCTests()
      {
         string stubs = AppDomain.CurrentDomain.BaseDirectory;
         // Walks up from the test binaries. BaseDirectory usually ends with a separator, so the
         // first step only drops it. Past the root, GetDirectoryName returns null and Path.Combine
         // throws, which ends the search.
         while (!Directory.Exists(System.IO.Path.Combine(stubs, "stubs")))
         {
            stubs = System.IO.Path.GetDirectoryName(stubs);
         }
         stubs = System.IO.Path.Combine(stubs, "stubs");
         ao = Copy(System.IO.Path.Combine(stubs, "AnarchyOnline"), System.IO.Path.Combine(dir, "ao"));
         tsw = Copy(System.IO.Path.Combine(stubs, "TheSecretWorld"), System.IO.Path.Combine(dir, "tsw"));
         share = Copy(System.IO.Path.Combine(stubs, "TheSecretWorldUserData"), System.IO.Path.Combine(dir, "share"));
         // Set only after all copies exist, so readers of the per-user folder see the copied tree.
         Environment.SetEnvironmentVariable("XDG_DATA_HOME", share);
      }

      public void Dispose()
      {
         Environment.SetEnvironmentVariable("XDG_DATA_HOME", xdg);
         // Deletes recursively, including any files the test wrote.
         Directory.Delete(dir, true);
      }

      /// <summary>
      /// Copies files, then subfolders recursively, and returns the destination so calls can be
      /// assigned directly. File.Copy does not overwrite, so an existing target file throws.
      /// </summary>
      private static string Copy(string source, string destination)
      {
         Directory.CreateDirectory(destination);
         foreach (string file in Directory.GetFiles(source))
         {
            File.Copy(file, System.IO.Path.Combine(destination, System.IO.Path.GetFileName(file)));
         }
         foreach (string folder in Directory.GetDirectories(source))
         {
            Copy(folder, System.IO.Path.Combine(destination, System.IO.Path.GetFileName(folder)));
         }
         return destination;
      }

      [Theory]
      [InlineData(false)]
      [InlineData(true)]
      public void AoPrefsAndScriptsComeFromTheInstallOrThePerUserFolder(bool perUser)
      {
         string basePath = ao;
         if (perUser)
         {
            // The per-user folder is keyed by Path.GetHash of the temp root. Once it holds Prefs
            // and a scripts folder, Prefs.Read and Script.List for the install path use it
            // instead, listing only "mine".
            basePath = Zenvodor.Utilities.Path.Combine(share, "Funcom", "Anarchy Online", Zenvodor.Utilities.Path.GetHash(dir), "ao");
            Copy(System.IO.Path.Combine(ao, "Prefs"), System.IO.Path.Combine(basePath, "Prefs"));
            Directory.CreateDirectory(System.IO.Path.Combine(basePath, "scripts"));
            File.WriteAllText(System.IO.Path.Combine(basePath, "scripts", "mine"), "/s mine");
         }
         Assert.Equal(System.IO.Path.Combine(basePath, "Prefs", "Prefs.xml"), AO.Prefs.Read(ao).FileName);
         Assert.Equal(perUser ? "mine" : "greet", AO.Script.List(ao).Single().Name);
      }

      [Fact]
      public void AoCharacterReadsChatContainersDockAreasBinFilesPrefsAndConfig()
      {
         string account = System.IO.Path.Combine(ao, "Prefs", "MyAccount");
         // The ID, 1234567, comes from the digits after "Char" in the folder name.
         AO.Character character = new AO.Character(new DirectoryInfo(System.IO.Path.Combine(account, "Char1234567")));
         Assert.Equal(1234567u, character.ID);
         Assert.Equal(2, character.Chat.Windows.Single().InputHistory.GetElementsByTagName("TextLine").Count);
         Assert.Equal("Bank", character.Containers.Bank.Name);
         // The dock area names are sorted before comparing, so their order in the file does not
         // matter.
         Assert.Equal(new[] { "DockArea0", "DockArea1" }, character.DockAreas.Items.Keys.OrderBy(name => name));
         Assert.Equal(new uint[] { 100001, 100002 }, character.IgnoreList.Ids);
         Assert.Equal("[ID::2] afk: /afk Back soon", character.TextMacros.Macros[1].ToString());
         Assert.NotNull(character.Prefs.GetElement("Value", "ChatFontSize"));
         Assert.Equal("Stubchar", character.Config.Nodes["Name"]);

         // Without the bin files the lists are empty; without Prefs.xml the file is to be made there.
         AO.Character empty = new AO.Character(Directory.CreateDirectory(System.IO.Path.Combine(account, "Char42")));
         Assert.Empty(empty.IgnoreList.Ids);
         Assert.Empty(empty.TextMacros.Macros);
         Assert.Equal(System.IO.Path.Combine(account, "Char42", "Prefs.xml"), empty.Prefs.FileName);
      }

      [Fact]
      public void AoMapsListTheirFilesWithDataFiles()
      {
         AO.Map map = AO.Map.List(ao).Single();
         // FileName is relative to the map folder and uses forward slashes; the second data file
         // reports 2048×2048.
         AO.MapFile rubiKa = map.Files.Single(file => file.Type == "Rubi-Ka");
         Assert.Equal("Default/RubiKa.txt", rubiKa.FileName);
         Assert.NotNull(rubiKa.CoordFile.DocumentElement);
         Assert.Equal(new[] { "RubiKa_1.jpg", "RubiKa_2.jpg" }, rubiKa.DataFiles.Select(data => data.FileName));
         Assert.Equal(new Size(2048, 2048), rubiKa.DataFiles[1].Size);
         // Built from the install's Prefs, RubiKa holds the path under
         // cd_image/textures/PlanetMap.
         Assert.Equal("cd_image/textures/PlanetMap/Default/RubiKa.txt", new AO.Map(AO.Prefs.Read(ao)).RubiKa);

         // Appending a line with an unknown key makes MapFile.Read reject the whole file and
         // return null.
         File.AppendAllText(rubiKa.FileInfo.FullName, "Unknown 1\n");
         Assert.Null(AO.MapFile.Read(rubiKa.FileInfo));
      }

      [Fact]
      public void ScriptsAreListedReadSavedAndDeleted()
      {
         // Lines[2] is the third line of the copied greet script.
         Assert.Equal("/wave", ScriptFile.List(ao).Single().Lines[2]);
         Script script = Script.List(ao).Single();
         // Reading the content first neither empties the lines nor the saved file.
         Assert.EndsWith("/wave\n", script.Content);
         // Saved once unchanged, then again without its first line, the file keeps the remaining
         // two lines in order.
         script.Save();
         script.Lines.RemoveAt(0);
         script.Save();
         Assert.Equal(new[] { "/s Hello everyone!", "/wave" }, File.ReadAllLines(System.IO.Path.Combine(ao, "scripts", "greet")));
         // A created script is closed at once, so it can be read.
         Script created = new Script(new FileInfo(System.IO.Path.Combine(ao, "scripts", "created")));
         // Create on a new file yields an empty Lines list.
         created.Create();
         Assert.Empty(created.Lines);

         // An AO.Script built from dir and a name is used through its ScriptFile base. After Save,
         // ScriptFile.List(dir) finds it; after Delete, the list is null, not empty.
         ScriptFile added = new AO.Script(dir, "added") { Content = "/s new" };
         added.Save();
         Assert.Equal("/s new", ScriptFile.List(dir).Single().Content);
         added.Delete();
         Assert.Null(ScriptFile.List(dir));
      }

      [Fact]
      public void ShortcutItemsParseAndSortByBarThenSlot()
      {
         List<AO.ShortcutItem> items = new List<AO.ShortcutItem>
         {
            new AO.ShortcutItem("Identity(51081,3)", "IPoint(1,0)"),
            new AO.ShortcutItem("Identity(57008,87)", "IPoint(0,12)")
         };
         // Sort orders by Bar, then Slot, so the IPoint(0, 12) item on bar 0 comes first although
         // it was added second. Id is the second Identity number, 87, and the first number decides
         // the Type.
         items.Sort();
         Assert.Equal(AO.ShortcutItemType.Action, items[0].Type);
         Assert.Equal(87, items[0].Id);
         Assert.Equal(12, items[0].Slot);
         Assert.Equal(AO.ShortcutItemType.TextMacro, items[1].Type);
         Assert.Equal(1, items[1].Bar);
      }

      [Fact]
      public void TswAccountsCharactersChatWindowsAndTabs()
      {
         // IsValid and Read find the per-user Prefs through the XDG_DATA_HOME set in the
         // constructor, and Read picks Prefs_2.xml.
         Assert.True(TSW.Prefs.IsValid());
         Assert.EndsWith("Prefs_2.xml", TSW.Prefs.Read().FileName);
         TSW.Character character = TSW.Account.List().Single().Characters.Single();
         Assert.Equal(2345678u, character.ID);
         // Tabs from all chat windows are flattened in window order, so index 0 is General and
         // index 2 is Combat.
         List<TSW.ChatTab> tabs = character.Chat.Windows.SelectMany(window => window.Tabs).ToList();
         Assert.Equal(new[] { "General", "All (autosub)", "Combat" }, tabs.Select(tab => tab.ToString()));
         Assert.Equal(new[] { "Local", "Cabal" }, tabs[0].ChannelNames);
         Assert.Equal(new[] { "1", "7" }, tabs[0].ChannelIDs);

         // A single channel node becomes an Array when a second channel is added.
         tabs[2].ToggleChannel("Local", "1", true);
         // The XPath reads the value attribute of each String under the selected_group_fixnames
         // Array.
         Assert.Equal(new[] { "Combat", "Local" }, tabs[2].Node.SelectNodes("Array[@name='selected_group_fixnames']/String/@value").Cast<System.Xml.XmlNode>().Select(node => node.Value));
         // On an autosubscribe tab the lists name the excluded channels.
         tabs[1].ToggleChannel("Trade", "12", true);
         // After Trade is turned on for this tab, ChannelIDs is empty.
         Assert.Empty(tabs[1].ChannelIDs);
         // A tab without channel entries gets both lists in its XML.
         System.Xml.XmlDocument document = new System.Xml.XmlDocument();
         document.LoadXml("<Archive name=\"tab\"><String name=\"name\" value=\"New\" /></Archive>");
         // AddChannel writes into the XML element itself, so a second ChatTab over the same
         // element reads the new lists back.
         new TSW.ChatTab(document.DocumentElement).AddChannel("Local", "1");
         TSW.ChatTab added = new TSW.ChatTab(document.DocumentElement);
         Assert.Equal(new[] { "Local" }, added.ChannelNames);
         Assert.Equal(new[] { "1" }, added.ChannelIDs);
      }

      [Fact]
      public void TswGuiCopiesDefaultFilesIntoTheCustomizedFolder()
      {
         Assert.True(TSW.GamePath.IsValid(tsw));
         // Gui.IsValid is false until the customized folder exists. GetFile with true then places
         // TextColors.xml there with the default content and returns its path, which Gui loads.
         Assert.False(TSW.Gui.IsValid(tsw));
         Directory.CreateDirectory(TSW.Gui.GetPath(tsw));
         string file = TSW.Gui.GetFile(tsw, "TextColors.xml", true);
         TSW.Gui gui = new TSW.Gui(tsw);
         Assert.Equal(file, gui.TextColors.FileName);
         Assert.Equal(TSW.Gui.Default(tsw).TextColors.OuterXml, gui.TextColors.OuterXml);
      }

      [Fact]
      public void FontsLoadScaledSizesWeightsAndStyles()
      {
         // Loading fills the static Fonts.Map and Fonts.Files from the default Fonts.xml.
         Assert.True(Fonts.Load(System.IO.Path.Combine(TSW.Gui.GetDefaultPath(tsw), "Fonts.xml")));
         Font chat = Fonts.Map["ChatFont"];
         Assert.Equal(12, chat.Size);
         Assert.True(chat.Scaled);
         Assert.Equal(FontWeight.Bold, chat.Weight);
         Assert.Equal(FontAntiAliasing.High, chat.AntiAliasing);
         Assert.True(Fonts.Map["TitleFont"].Italic);
         Assert.Contains("Fonts/Standard.ttf", Fonts.Files);
      }

      [Fact]
      public void TextColorsLoadEachColourFormAndNamedColours()
      {
         Assert.True(TextColors.Load(TSW.Gui.Default(tsw).TextColors));
         Assert.Equal(Color.FromArgb(0xE0, 0x80, 0xC0), TextColors.Map["ChatTell"]);
         Assert.Equal(Color.FromArgb(0x40, 0xC0, 0x60), TextColors.Map["ChatGroup"]);
         // A failed load returns false and empties Map, so colours from the earlier load do not
         // survive. A missing file can still be opened as an XmlFile, while a truncated one throws
         // XmlException from the constructor.
         Assert.False(TextColors.Load(new XmlFile(System.IO.Path.Combine(dir, "missing.xml"))));
         Assert.Empty(TextColors.Map);
         // A malformed file is not loaded as an empty document.
         File.WriteAllText(System.IO.Path.Combine(dir, "malformed.xml"), "<Root><HTMLColor name=\"ChatTell\"");
         Assert.Throws<System.Xml.XmlException>(() => new XmlFile(System.IO.Path.Combine(dir, "malformed.xml")));
      }

      [Fact]
      public void CfgFileReadsBothSeparatorsAndWritesWithSpaces()
      {
         string file = System.IO.Path.Combine(dir, "test.cfg");
         // Name uses a space and Server an equals sign; the line with neither is dropped on the
         // next Write.
         File.WriteAllText(file, "Name Stubchar\nServer=2\nskipped\n");
         CfgFile cfg = new CfgFile();
         Assert.True(cfg.Read(file));
         cfg.Nodes["Server"] = "5";
         // Write puts a space between key and value for every entry.
         cfg.Write(file);
         Assert.Equal(new[] { "Name Stubchar", "Server 5" }, File.ReadAllLines(file));
         // A repeated key, or a second Read, keeps the last value.
         File.AppendAllText(file, "Server=6\n");
         // A second Read into the same CfgFile overwrites Server with the last value in the file,
         // 6.
         Assert.True(cfg.Read(file));
         Assert.Equal("6", cfg.Nodes["Server"]);
         Assert.False(new CfgFile().Read(System.IO.Path.Combine(dir, "missing.cfg")));
      }
   }
}

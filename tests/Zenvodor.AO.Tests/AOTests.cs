/*
 * xUnit tests for the Zenvodor.AO readers. Tests that only read use stubs/AnarchyOnline in place
 * through the static stub path. Tests that write or change file times use dir, a per-instance temp
 * path filled by CopyStub or WriteFile. Dispose removes dir only if a test created it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Zenvodor.AO;
using Zenvodor.AO.Xml;

namespace Zenvodor.AO.Tests
{
   /// <summary>
   /// Reads the stand-in install in stubs/AnarchyOnline; tests that write or age files work on a
   /// copy of it in a temp folder.
   /// </summary>
   public class AOTests : IDisposable
   {
      /// <summary>
      /// Static, so the upward search runs once for the test class, not once per test.
      /// </summary>
      private static readonly string stub = FindStub();
      /// <summary>
      /// Not created in a constructor. WriteFile and CopyStub create it on demand, which is why
      /// Dispose checks for it first.
      /// </summary>
      private readonly string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));

      public void Dispose()
      {
         if (Directory.Exists(dir))
            Directory.Delete(dir, true);
      }

      private static string FindStub()
      {
         DirectoryInfo up = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
         // Climbs through Parent. If no ancestor holds the stub, Parent becomes null at the root
         // and the loop throws.
         while (!Directory.Exists(System.IO.Path.Combine(up.FullName, "stubs", "AnarchyOnline")))
            up = up.Parent;
         return System.IO.Path.Combine(up.FullName, "stubs", "AnarchyOnline");
      }

      private string CopyStub()
      {
         foreach (string file in Directory.GetFiles(stub, "*", SearchOption.AllDirectories))
         {
            // Appends the path relative to the stub, with its leading separator, so the tree is
            // mirrored under dir.
            string target = dir + file.Substring(stub.Length);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
            File.Copy(file, target);
         }
         return dir;
      }

      private static Character StubCharacter()
      {
         // Single requires exactly one account, holding exactly one character.
         return Prefs.GetAccounts(stub).Single().Characters.Single();
      }

      private string WriteFile(string name, string text)
      {
         Directory.CreateDirectory(dir);
         string file = System.IO.Path.Combine(dir, name);
         File.WriteAllText(file, text);
         return file;
      }

      [Fact]
      public void GetAccountsReadsAccountAndCharacterFiles()
      {
         Account account = Prefs.GetAccounts(stub).Single();
         Assert.Equal("MyAccount", account.Name);
         Assert.Equal("1234567", account.Config.Nodes["LastCharacter"]);
         // The account's Char.cfg-style Config and its Prefs XML both carry LastCharacter.
         Assert.Equal("1234567", account.Prefs.Root.GetElement("LastCharacter").Value);

         Character character = account.Characters.Single();
         Assert.Equal(1234567u, character.ID);
         ChatWindow window = character.Chat.Windows.Single();
         // Element values keep their surrounding quotes here. Gui.Name, checked below, returns the
         // name without them.
         Assert.Equal("\"Window1\"", window.Config.Root.GetElement("name").Value);
         Assert.Equal(new[] { "/tell Friend Hello", "/afk" }, ((RootElement)window.InputHistory.Root).Items.Select(i => i.Value));
         Assert.Equal("12", character.Prefs.Root.GetElement("ChatFontSize").Value);
         Assert.Equal("Stubchar", character.Config.Nodes["Name"]);
         Assert.Equal(new uint[] { 100001, 100002 }, character.IgnoreList.Ids);
         Assert.Equal(new[] { "[ID::1] hi: /s Hello!", "[ID::2] afk: /afk Back soon" }, character.TextMacros.Macros.Select(m => m.ToString()));
      }

      [Fact]
      public void ContainersReadNamesDockAreasAndCountOldBags()
      {
         CopyStub();
         string containers = System.IO.Path.Combine(dir, "Prefs", "MyAccount", "Char1234567", "Containers");
         // Backdates one bag file by 40 days. The test expects such a bag to be counted in OldBags
         // while still being listed.
         File.SetLastWriteTimeUtc(System.IO.Path.Combine(containers, "Container_51017x1001.xml"), DateTime.UtcNow.AddDays(-40));

         Containers read = Prefs.GetAccounts(dir).Single().Characters.Single().Containers;
         Assert.Equal("Bank", read.Bank.Name);
         Assert.Equal("DockArea0", read.Inventory.DockArea);
         Assert.Equal("Backpack", read.Bags.Single().Name);
         Assert.Equal(1, read.OldBags);
         // A loot bag's Id is its whole file name, extension included.
         Assert.Equal("TempContainer_2001.xml", read.LootBags.Single().Id);
         Assert.Single(read.ShortcutBars);
      }

      [Fact]
      public void DockAreasReadIdentitiesInArrayAndSingleForm()
      {
         DockAreas areas = StubCharacter().DockAreas;
         // The rollup area stores identities as an array and the planet map as a single value;
         // both come back as lists.
         Assert.Equal(new[] { "Bank", "Container_51017x1001" }, areas.RollupArea.Identities);
         Assert.Equal(new[] { "PlanetMap" }, areas.PlanetMap.Identities);
         Assert.Equal(new[] { "DockArea0", "DockArea1" }, areas.Items.Keys.OrderBy(k => k));
         Assert.Equal(new[] { "ShortcutBar_1" }, areas.Items["DockArea1"].Identities);
      }

      [Fact]
      public void DockAreasSkipRepeatedOrMissingDockName()
      {
         string area = "<Archive code=\"0\"><String name=\"dock_name\" value=\"&quot;DockArea0&quot;\" /></Archive>";
         WriteFile("DockArea0.xml", area);
         // The .bak copy repeats DockArea0's name, and DockArea1.xml has no dock_name. Only one
         // DockArea0 key is expected.
         WriteFile("DockArea0.xml.bak", area);
         WriteFile("DockArea1.xml", "<Archive code=\"0\" />");
         DockAreas areas = new DockAreas();
         areas.Read(dir);
         Assert.Equal(new[] { "DockArea0" }, areas.Items.Keys);
      }

      [Fact]
      public void GuiReadsNameAndWritesSkinFile()
      {
         CopyStub();
         XmlFile prefs = Prefs.Read(dir);
         Gui gui = new Gui(prefs);
         Assert.Equal("Default", gui.Name);
         Assert.Equal(new[] { "Default" }, Gui.List(dir));
         Assert.Equal(Gui.Default(dir).DirInfo.FullName, gui.DirInfo.FullName);
         Assert.Equal("\"Default\"", gui.MainPrefs.Root.GetElement("GUIName").Value);

         // Setting SkinFile changes the prefs XmlFile that Gui was built from, so prefs.Write
         // persists it.
         gui.SkinFile = "Other.xml";
         prefs.Write();
         Gui read = new Gui(Prefs.Read(dir));
         Assert.Equal("Other.xml", read.SkinFile);
         Assert.Equal("Default", read.Name);
      }

      [Fact]
      public void MapListsFilesOfIndexesWithSeveralFileLines()
      {
         Assert.Equal(new[] { "Default" }, Map.List(stub));
         Map map = new Map(stub, "Default");
         Assert.Equal(new[] { "RubiKa.txt", "Shadowlands.txt" }, Map.GetFiles(new DirectoryInfo(Map.GetPath(stub, "Default"))).OrderBy(f => f));
         Assert.Equal(new[] { "Rubi-Ka Satellite", "Shadowlands Atlas" }, map.Files.Select(f => f.Name).OrderBy(n => n));
         MapFile rubiKa = map.Files.Single(f => f.Type == "Rubi-Ka");
         Assert.Equal("RubiKa_2.jpg", rubiKa.Config.Nodes["File"]);
         Assert.NotNull(rubiKa.CoordFile.Root);
         // Map paths are relative to the game folder and use forward slashes.
         Assert.Equal("cd_image/textures/PlanetMap/Default/RubiKa.txt", map.RubiKa);
         Assert.Equal("cd_image/textures/PlanetMap/Default/Shadowlands.txt", map.Shadowlands);
         // An unknown map name gives an empty Files list rather than throwing.
         Assert.Empty(new Map(stub, "Missing").Files);
      }

      [Fact]
      public void MapFileReadsConfigWithoutCoordsFileOrName()
      {
         // The lines use bare \n separators. With no coords file named, CoordFile stays null while
         // IsValid is still true.
         MapFile map = MapFile.Read(new FileInfo(WriteFile("Map.txt", "Name My Map\nType Rubi-Ka")));
         Assert.True(map.IsValid);
         Assert.Null(map.CoordFile);
         MapFile unnamed = MapFile.Read(new FileInfo(WriteFile("Other.txt", "File a.jpg")));
         // A MapFile without a Name must still work as a HashSet member, so its equality and hash
         // code must not throw.
         Assert.Contains(unnamed, new HashSet<MapFile> { unnamed });
      }

      [Fact]
      public void XmlFileReadsElementFollowingUnknownElement()
      {
         XmlFile file = new XmlFile();
         file.Read(WriteFile("Prefs.xml", "<Root><Array name=\"A\"><String value=\"x\" /></Array><Value name=\"GUIName\" value=\"&quot;Mine&quot;\" /></Root>"));
         Assert.Equal("Mine", new Gui(file).Name);
         // An element the reader does not know keeps its whole outer XML as its Value, and the
         // element after it is still read.
         Assert.Equal("<Array name=\"A\"><String value=\"x\" /></Array>", file.Root.GetElement("A").Value);
      }

      [Fact]
      public void XmlFileReadFailsOnMalformedXmlAndWriteKeepsFile()
      {
         // Root is never closed, so Read fails. Write then refuses and leaves the file's text
         // untouched.
         string text = "<Root><Value name=\"A\" value=\"1\" />";
         string file = WriteFile("Bad.xml", text);
         XmlFile xml = new XmlFile();
         Assert.False(xml.Read(file));
         Assert.False(xml.Write());
         Assert.Equal(text, File.ReadAllText(file));
      }

      [Fact]
      public void IgnoreListReadLeavesFileFree()
      {
         // Four zero bytes. Opening the file with FileShare.None below succeeds only if Read
         // closed its handle; otherwise it throws IOException.
         WriteFile("IgnoreList.bin", "\0\0\0\0");
         new IgnoreList().Read(dir);
         using (File.Open(System.IO.Path.Combine(dir, "IgnoreList.bin"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
         {
         }
      }

      [Fact]
      public void CfgFileKeepsLastValueOfRepeatedKey()
      {
         CfgFile cfg = new CfgFile();
         // The key File appears twice and the later b.jpg wins. Name is separated by '=' instead
         // of a space and is still parsed.
         cfg.Read(WriteFile("Map.txt", "File a.jpg\nName=My Map\nFile b.jpg"));
         Assert.Equal("b.jpg", cfg.Nodes["File"]);
         Assert.Equal("My Map", cfg.Nodes["Name"]);
      }
   }
}

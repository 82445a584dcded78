/*
 * xUnit tests for FCGame's game modes. Each test works on a fresh copy of a stubs folder inside a
 * per-instance temp directory. xUnit builds a new class instance for every test, so the
 * constructor and Dispose give each test its own directory to write into. Mode finds the modes
 * through Program.FindGameModes, the same way the program does, and picks one by GameID. Settings
 * supplies the in-memory Game section with the GamePath that Initialize expects. ColorOf reads
 * saved colours straight from the XML file, so the tests check what was really written, not the
 * in-memory state.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zenvodor.Utilities;
using Path = System.IO.Path;

namespace FCGame.Tests
{
    /// <summary>
    /// Works on a copy of a stand-in game folder from stubs/, through the game modes as the
    /// program finds and starts them.
    /// </summary>
    public class GameModeTests : IDisposable
    {
        /// <summary>
        /// Guid format "N" is 32 hex digits without hyphens, which gives each test instance its own
        /// folder name.
        /// </summary>
        private readonly string mTemp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public GameModeTests()
        {
            Directory.CreateDirectory(mTemp);
        }

        public void Dispose()
        {
            // Recursive delete. It throws if a test left a file in the folder open.
            Directory.Delete(mTemp, true);
        }

        private static string Stubs
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Climbs parent folders until one contains stubs. If none does, GetDirectoryName
                // returns null at the root and Path.Combine throws, which fails the test.
                while (!Directory.Exists(Path.Combine(dir, "stubs")))
                {
                    // BaseDirectory ends with a separator. GetDirectoryName of "C:\a\b\" returns
                    // "C:\a\b", so without TrimEnd the loop would never climb.
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                }
                return Path.Combine(dir, "stubs");
            }
        }

        internal string CopyStub(string name)
        {
            string target = Path.Combine(mTemp, name);
            foreach (string file in Directory.GetFiles(Path.Combine(Stubs, name), "*", SearchOption.AllDirectories))
            {
                // Strips the source root, leaving the relative part with its leading separator.
                // For example, stubs/AnarchyOnline/Prefs/Prefs.xml becomes
                // mTemp/AnarchyOnline/Prefs/Prefs.xml.
                string copy = target + file.Substring(Path.Combine(Stubs, name).Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                // File.Copy without overwrite throws if the target exists, so each stub can be
                // copied only once per test instance.
                File.Copy(file, copy);
            }
            return target;
        }

        internal static IGameMode Mode(string gameID)
        {
            // Single throws if no mode, or more than one mode, has the ID.
            return Program.FindGameModes(AppDomain.CurrentDomain.BaseDirectory).Single(m => m.GameID == gameID);
        }

        internal static IniSection Settings(string gamePath)
        {
            // The document has no file name; it only builds the section passed to Initialize.
            IniDocument settings = new IniDocument();
            settings.Groups["Game"]["GamePath"] = gamePath;
            return settings.Groups["Game"];
        }

        private static string ColorOf(string file, string name)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(file);
            // If no element has that name, the cast yields null and GetAttribute throws, failing
            // the test.
            return ((System.Xml.XmlElement)doc.SelectSingleNode("//HTMLColor[@name='" + name + "']")).GetAttribute("color");
        }

        [Fact]
        public void ProgramFindsTheGameModesBesideIt()
        {
            // Names are sorted so the assertion does not depend on the order in which modes are
            // discovered.
            Assert.Equal(new[] { "Age of Conan", "Anarchy Online" }, Program.FindGameModes(AppDomain.CurrentDomain.BaseDirectory).Select(m => m.Name).OrderBy(n => n));
        }

        [Fact]
        public void AnarchyOnlineLoadsChangesAndSavesAGroupsColours()
        {
            string path = CopyStub("AnarchyOnline");
            IGameMode mode = Mode("AO");
            Assert.True(mode.Initialize(Settings(path)));
            Assert.Equal(7, mode.Categories.Items.Count);
            ColorGroup org = mode.Categories.Items[0].Items[0];
            Assert.Equal("Org. chat", org.Label);

            foreach (string name in org.Names)
            {
                // Every name in the group gets the same colour, so both names checked below should
                // read 0x00123456 after the save.
                mode.Colors[name].Color = System.Drawing.Color.FromArgb(0x12, 0x34, 0x56);
            }
            mode.Colors.Save(mode.XmlFile.FileName);

            string file = Path.Combine(path, "cd_image", "GUI", "Default", "TextColors.xml");
            Assert.Equal("0x00123456", ColorOf(file, "ctch_clan"));
            Assert.Equal("0x00123456", ColorOf(file, "CCClanColor"));
        }

        [Fact]
        public void AnarchyOnlineCreatesSwitchesAndWritesAGui()
        {
            string path = CopyStub("AnarchyOnline");
            IGameMode mode = Mode("AO");
            Assert.True(mode.Initialize(Settings(path)));

            Assert.True(mode.CreateGui("Mine"));
            Assert.Equal(new[] { "Default", "Mine" }, mode.AvailableGuis.OrderBy(g => g));
            mode.CurrentGui = "Mine";
            // Switching CurrentGui moves XmlFile to the new GUI's TextColors.xml.
            Assert.Equal(Path.Combine(path, "cd_image", "GUI", "Mine", "TextColors.xml"), mode.XmlFile.FileName);
            mode.Colors["ctch_raid"].Color = System.Drawing.Color.Red;
            mode.Colors.Save(mode.XmlFile.FileName);

            // An existing GUI is left as it is.
            Assert.True(mode.CreateGui("Mine"));
            // The second CreateGui still returns true, and the red saved before it survives as
            // 0x00FF0000.
            Assert.Equal("0x00FF0000", ColorOf(mode.XmlFile.FileName, "ctch_raid"));

            Assert.True(mode.WritePrefs());
            // The GUI name is stored with its quotes, escaped as &quot; in the attribute.
            Assert.Contains("value=\"&quot;Mine&quot;\"", File.ReadAllText(Path.Combine(path, "Prefs", "Prefs.xml")));

            // Cleanup and Dispose come before re-initialising, so the next check reads the choice
            // from disk.
            mode.Cleanup();
            ((IDisposable)mode).Dispose();
            Assert.True(mode.Initialize(Settings(path)));
            Assert.Equal("Mine", mode.CurrentGui);
        }

        [Fact]
        public void AnarchyOnlineWithoutPrefsOrGuiNameFails()
        {
            string path = CopyStub("AnarchyOnline");
            string prefs = Path.Combine(path, "Prefs", "Prefs.xml");
            // A Prefs.xml without a GUI name still initialises, falling back to Default, but
            // WritePrefs then returns false.
            File.WriteAllText(prefs, "<Root><Value name=\"Other\" value=\"1\" /></Root>");
            IGameMode mode = Mode("AO");
            Assert.True(mode.Initialize(Settings(path)));
            Assert.Equal("Default", mode.CurrentGui);
            Assert.False(mode.WritePrefs());

            File.Delete(prefs);
            // With Prefs.xml gone, Initialize fails, and the Prefs folder itself is not a valid
            // game path.
            Assert.False(mode.Initialize(Settings(path)));
            Assert.False(Zenvodor.FC.AO.GamePath.IsValid(Path.Combine(path, "Prefs")));
        }

        [Fact]
        public void MainWindowShowsTheChosenGameAndKeepsItsFolder()
        {
            string path = CopyStub("AnarchyOnline");
            // Absolute location keeps the settings file inside the test's temp folder.
            IniDocument settings = new IniDocument(Path.Combine(mTemp, "FCGame.ini")) { Location = FileLocation.Absolute };
            settings.Groups["AO"]["GamePath"] = path;
            using (MainForm form = new MainForm(Program.FindGameModes(AppDomain.CurrentDomain.BaseDirectory), settings))
            {
                form.Show();
                // Controls.Find searches all descendants by name. Indexing [0] throws if the
                // control is missing.
                ComboBox games = (ComboBox)form.Controls.Find("games", true)[0];
                games.SelectedItem = games.Items.Cast<IGameMode>().Single(m => m.GameID == "AO");
                TabControl tabs = (TabControl)form.Controls.Find("tabs", true)[0];
                Assert.Equal(7, tabs.TabPages.Count);
                Assert.Equal("Chat", tabs.TabPages[0].Text);
                Assert.Contains("Save", form.Controls.Find("help", true)[0].Text);
                // The settings file is read back only after the form closes, so the assertion
                // below checks that the chosen game's folder was saved on the way out.
                form.Close();
            }
            IniDocument read = new IniDocument(settings.FileName) { Location = FileLocation.Absolute };
            read.Read();
            Assert.Equal(path, read.Groups["AO"]["GamePath"]);
        }

        [Fact]
        public void AgeOfConanFillsTheUsersColoursFromTheDefaultAndSavesSplitColours()
        {
            string path = CopyStub("AgeOfConan");
            IGameMode mode = Mode("AoC");
            Assert.True(mode.Initialize(Settings(path)));
            // This mode has six categories and, unlike the AO mode tested above, separate name and
            // text colours.
            Assert.Equal(6, mode.Categories.Items.Count);
            Assert.True(mode.SupportsSplitColors);
            string user = Path.Combine(path, "Data", "Gui", "Customized", "TextColors.xml");
            Assert.Equal(user, mode.XmlFile.FileName);
            // The user file lives under Customized, and it still provides colours such as
            // ctch_clan_text.
            Assert.NotNull(mode.Colors["ctch_clan_text"]);

            mode.Colors["ctch_clan_name"].Color = System.Drawing.Color.Red;
            mode.Colors["ctch_clan_text"].Color = System.Drawing.Color.Blue;
            mode.Colors.Save(mode.XmlFile.FileName);
            // The name and text colours of one channel are saved as two separate entries.
            Assert.Equal("0x00FF0000", ColorOf(user, "ctch_clan_name"));
            Assert.Equal("0x000000FF", ColorOf(user, "ctch_clan_text"));
        }

        [Fact]
        public void AgeOfConanCarriesTheUsersColoursOntoANewDefaultRevision()
        {
            string path = CopyStub("AgeOfConan");
            IGameMode mode = Mode("AoC");
            Assert.True(mode.Initialize(Settings(path)));
            mode.Colors["ctch_clan_name"].Color = System.Drawing.Color.Red;
            mode.Colors.Save(mode.XmlFile.FileName);
            mode.Cleanup();
            ((IDisposable)mode).Dispose();

            string defaults = Path.Combine(path, "Data", "Gui", "Default", "TextColors.xml");
            string text = File.ReadAllText(defaults);
            // Raises the default file's $Change$ number from 100 to 101 and adds a colour the user
            // file lacks.
            File.WriteAllText(defaults, text.Replace("$Change: 100 $", "$Change: 101 $").Replace("</root>", "<HTMLColor name=\"ctch_new\" color=\"0x00ABCDEF\" /></root>"));
            Assert.True(mode.Initialize(Settings(path)));
            // After the revision change, the user's red is kept, the new default colour is added,
            // and the user file takes the 101 marker.
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), mode.Colors["ctch_clan_name"].Color.ToArgb());
            Assert.Equal("0x00ABCDEF", mode.Colors["ctch_new"].ColorName);
            Assert.Contains("$Change: 101 $", File.ReadAllText(mode.XmlFile.FileName));
            mode.Cleanup();

            // A default file without a $Change$ number makes Initialize fail.
            File.WriteAllText(defaults, text.Replace("$Change: 100 $", ""));
            Assert.False(mode.Initialize(Settings(path)));
            // An unexpanded tag has no number either.
            File.WriteAllText(defaults, text.Replace("$Change: 100 $", "$Change$"));
            Assert.False(mode.Initialize(Settings(path)));
        }
    }
}

/*
 * Tests the Zenvodor.Utilities helpers: IniDocument writing, reading and error reporting, Log
 * start modes, Path resolution and how Line paints each style. Each instance creates its own temp
 * folder, which Dispose deletes recursively. The alias makes an unqualified Path mean the
 * library's class, so the framework one is written out as System.IO.Path. One test checks the
 * files left by running the example program under mono.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zenvodor.Utilities;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.Utilities.Tests
{
   public class UtilitiesTests : IDisposable
   {
      private readonly string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));

      public UtilitiesTests()
      {
         Directory.CreateDirectory(dir);
      }

      public void Dispose()
      {
         Directory.Delete(dir, true);
      }

      private string WriteFile(string text)
      {
         // Always the same test.ini in the folder, overwritten on each call.
         string file = System.IO.Path.Combine(dir, "test.ini");
         File.WriteAllText(file, text);
         return file;
      }

      [Fact]
      public void IniDocumentWritesAndReadsBackGroupsAndDefaults()
      {
         IniDocument doc = new IniDocument(System.IO.Path.Combine(dir, "settings.ini")) { Location = FileLocation.Absolute };
         doc.Groups["AO"]["GamePath"] = "/games/ao";
         // SetDefault fills only missing values: the AO GamePath keeps /games/ao, the missing AoC
         // group is created with its default, and the second Gui default is ignored.
         doc.SetDefault("AO", "GamePath", "ignored");
         doc.SetDefault("AoC", "GamePath", "/games/aoc");
         IniSection section = doc.Groups["AO"];
         section.SetDefault("Gui", "Default");
         section.SetDefault("Gui", "ignored");
         doc.Write();

         // A second document reads the file back by path, so only what Write stored is asserted.
         IniDocument read = new IniDocument { Location = FileLocation.Absolute };
         read.Read(doc.FileName);
         Assert.Equal("/games/ao", read.Groups["AO"]["GamePath"]);
         Assert.Equal("Default", read.Groups["AO"]["Gui"]);
         Assert.Equal("/games/aoc", read.Groups["AoC"]["GamePath"]);
      }

      [Fact]
      public void IniDocumentReadKeepsEqualsInValuesAndSkipsComments()
      {
         // Lines starting with # and blank lines are skipped. "[a]b]" keeps its inner bracket in
         // the group name, "[ next ]" is trimmed to "next", and "key = x=y" splits at the first
         // equals sign with both sides trimmed.
         IniDocument doc = new IniDocument(WriteFile("# comment\n[a]b]\nkey = x=y\n\n[ next ]\nk=v\n")) { Location = FileLocation.Absolute };
         doc.Read();
         Assert.Equal("x=y", doc.Groups["a]b"]["key"]);
         Assert.Equal("v", doc.Groups["next"]["k"]);
      }

      [Theory]
      [InlineData("key=value\n[group]\n", "outside any groups on line 1")]
      [InlineData("[group\nkey=value\n", "end tag is missing on line 1")]
      [InlineData("[group]\nnot a setting\n", "Unrecognized format in line 2")]
      public void IniDocumentRejectsBadLines(string text, string message)
      {
         IniDocument doc = new IniDocument(WriteFile(text)) { Location = FileLocation.Absolute };
         IniParseException e = Assert.Throws<IniParseException>(() => doc.Read());
         Assert.Contains(message, e.Message);
         // e.Line holds the text of the offending line: the second line when the message ends with
         // "2", otherwise the first.
         Assert.Equal(text.Split('\n')[message.EndsWith("2") ? 1 : 0], e.Line);
      }

      [Fact]
      public void LogStartTruncatesAndWritesEntries()
      {
         string file = System.IO.Path.Combine(dir, "logs", "test.log");
         Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
         File.WriteAllText(file, "old entry\n");
         // Start truncates an existing log by default and writes a start entry; Debug writes the
         // level, the source and the text.
         Log.Start(file, FileLocation.Absolute);
         Assert.True(Log.Started);
         Log.Debug("Test", "debug entry");
         string text = File.ReadAllText(file);
         Assert.DoesNotContain("old entry", text);
         Assert.Contains("] Logger started.", text);
         Assert.Contains("[Debug] Test debug entry", text);

         // With false the file is appended to, so both start entries remain.
         Log.Start(file, FileLocation.Absolute, false);
         Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(file), "Logger started").Count);
      }

      [Fact]
      public void PathResolvesEachLocationAndCreatesTheFolder()
      {
         // An absolute path comes back unchanged, and its folder "sub" is created.
         string absolute = Path.GetFullPath(System.IO.Path.Combine(dir, "sub", "a.ini"), FileLocation.Absolute);
         Assert.Equal(System.IO.Path.Combine(dir, "sub", "a.ini"), absolute);
         Assert.True(Directory.Exists(System.IO.Path.Combine(dir, "sub")));

         // Local and AppData need an entry assembly: the example program is run as one.
         string exe = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Zenvodor.Utilities.Example.exe");
         // A unique ini name keeps runs apart. The example writes the ini under
         // ApplicationData/Zenvodor/Zenvodor.Utilities.Example and its log beside the executable.
         string ini = "test-" + Guid.NewGuid().ToString("N") + ".ini";
         using (System.Diagnostics.Process example = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", "\"" + exe + "\" " + ini) { UseShellExecute = false }))
         {
            example.WaitForExit();
         }
         string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zenvodor", "Zenvodor.Utilities.Example", ini);
         Assert.Contains("[AoC]", File.ReadAllText(appData));
         // The ini lies outside the temp folder, so it is deleted here.
         File.Delete(appData);
         string log = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(exe), "example.log");
         Assert.Contains("Logger started.", File.ReadAllText(log));
      }

      [Theory]
      [InlineData(Orientation.Horizontal, LineStyle.EtchedIn, KnownColor.ControlDark, KnownColor.ControlLight)]
      [InlineData(Orientation.Vertical, LineStyle.EtchedOut, KnownColor.ControlLight, KnownColor.ControlDark)]
      [InlineData(Orientation.Horizontal, LineStyle.Flat, KnownColor.ControlDark, null)]
      public void LinePaintsItsStyle(Orientation orientation, LineStyle style, KnownColor first, KnownColor? second)
      {
         // A 20×20 line on magenta is sampled across its middle: rows 9 and 10 at x 5 when
         // horizontal, or columns 9 and 10 at y 5 when vertical. Etched styles give one dark and
         // one light pixel in the asserted order; Flat draws only the dark one and leaves magenta
         // beside it.
         using (Line line = new Line { Orientation = orientation, LineStyle = style, Size = new Size(20, 20), BackColor = Color.Magenta })
         using (Bitmap bitmap = new Bitmap(20, 20))
         {
            line.DrawToBitmap(bitmap, new Rectangle(0, 0, 20, 20));
            bool horizontal = orientation == Orientation.Horizontal;
            Color firstPixel = horizontal ? bitmap.GetPixel(5, 9) : bitmap.GetPixel(9, 5);
            Color secondPixel = horizontal ? bitmap.GetPixel(5, 10) : bitmap.GetPixel(10, 5);
            Assert.Equal(Color.FromKnownColor(first).ToArgb(), firstPixel.ToArgb());
            Assert.Equal(second.HasValue ? Color.FromKnownColor(second.Value).ToArgb() : Color.Magenta.ToArgb(), secondPixel.ToArgb());
         }
      }
   }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Xunit;
using Zenvodor.Controls;

namespace Zenvodor.Controls.Tests
{
   public class ControlsTests
   {
      // Sends a key-down through the control's ProcessCmdKey, as the message loop does.
      private static bool Key(Control control, Keys key)
      {
         object[] args = { Message.Create(IntPtr.Zero, 0x0100, IntPtr.Zero, IntPtr.Zero), key };
         return (bool)control.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, args);
      }

      private static Bitmap Draw(Control control)
      {
         Bitmap bitmap = new Bitmap(control.Width, control.Height);
         using (Graphics g = Graphics.FromImage(bitmap))
            g.Clear(Color.White);
         control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
         return bitmap;
      }

      [Fact]
      public void SliderKeepsValueWithinRange()
      {
         Slider slider = new Slider { Size = new Size(200, 30) };
         slider.Value = 150;
         Assert.Equal(100m, slider.Value);
         slider.Value = -5;
         Assert.Equal(0m, slider.Value);

         Assert.True(Key(slider, Keys.Right));
         Assert.True(Key(slider, Keys.PageUp));
         Assert.Equal(11m, slider.Value);
         Key(slider, Keys.End);
         Key(slider, Keys.Right);
         Assert.Equal(100m, slider.Value);
         Key(slider, Keys.Home);
         Key(slider, Keys.Down);
         Assert.Equal(0m, slider.Value);

         slider.Value = 50;
         slider.Maximum = 30;
         Assert.Equal(30m, slider.Value);
         slider.Minimum = 40;
         Assert.Equal(40m, slider.Maximum);
         Assert.Equal(40m, slider.Value);
      }

      [Fact]
      public void RadioButtonBoxSelectsOneItem()
      {
         RadioButtonBox box = new RadioButtonBox();
         box.Items.AddRange(new object[] { "a", "b", "c" });
         int changes = 0;
         box.SelectedIndexChanged += (s, e) => changes++;
         Assert.Equal("a", box.SelectedItem);

         box.SelectedItem = "c";
         Assert.Equal(2, box.SelectedIndex);
         Key(box, Keys.Right);
         Assert.Equal(0, box.SelectedIndex);
         Key(box, Keys.Left);
         Assert.Equal(2, box.SelectedIndex);
         Assert.Equal(3, changes);
         Assert.Throws<ArgumentOutOfRangeException>(() => box.SelectedIndex = 3);

         box.Items.RemoveAt(0);
         Assert.Equal("c", box.SelectedItem);
      }

      [Fact]
      public void BooleanBoxToggles()
      {
         BooleanBox box = new BooleanBox { Size = new Size(150, 20) };
         int changes = 0;
         box.ValueChanged += (s, e) => changes++;
         Assert.True(box.Value);
         Key(box, Keys.Right);
         Assert.False(box.Value);
         Key(box, Keys.Space);
         Assert.True(box.Value);
         Key(box, Keys.Up);
         Assert.Equal(2, changes);
      }

      [Fact]
      public void CheckLineCheckedFollowsCheckState()
      {
         CheckLine line = new CheckLine { Text = "Check", Size = new Size(150, 20), CheckState = CheckState.Indeterminate };
         line.Checked = false;
         Assert.Equal(CheckState.Indeterminate, line.CheckState);
         line.Checked = true;
         Assert.Equal(CheckState.Checked, line.CheckState);
      }

      [Fact]
      public void LabelLineLeavesGapForText()
      {
         LabelLine line = new LabelLine { Text = "Label", Size = new Size(200, 20), TextAlign = HorizontalAlignment.Center, LineStyle = LineStyle.Flat };
         using (Bitmap bitmap = Draw(line))
         {
            Color lineColor = bitmap.GetPixel(2, 9);
            Assert.Equal(SystemColors.ControlDark.ToArgb(), lineColor.ToArgb());
            Assert.Equal(lineColor, bitmap.GetPixel(197, 9));
            Assert.NotEqual(lineColor, bitmap.GetPixel(100, 9));
         }
      }

      [Fact]
      public void TabRowSelectsAddedAndRemainingTabs()
      {
         TabRow row = new TabRow { Size = new Size(300, 20) };
         row.Tabs.Add("One");
         TabRow.Tab two = row.Tabs.Add("Two");
         Assert.Equal(two, row.SelectedTab);

         int selected = 0;
         row.TabSelected += (s, e) => selected++;
         row.SelectedTab = row.Tabs["One"];
         Assert.Equal(TabState.Selected, row.Tabs["One"].State);
         Assert.Equal(TabState.Normal, two.State);
         Assert.Equal(1, selected);

         row.Tabs.Remove("One");
         Assert.Equal(two, row.SelectedTab);
         row.Tabs.Remove("Two");
         Assert.Null(row.SelectedTab);
      }

      [Fact]
      public void TabControlFixedTabsShareTheWidth()
      {
         Zenvodor.Controls.TabControl tabs = new Zenvodor.Controls.TabControl { Size = new Size(403, 100) };
         for (int i = 0; i < 4; i++)
            tabs.TabPages.Add("Page " + i);
         tabs.SizeMode = TabSizeMode.Fixed;
         Assert.Equal(100, tabs.ItemSize.Width);
      }

      [Fact]
      public void TogglePanelShowsContentOnlyWhenExpanded()
      {
         TogglePanel panel = new TogglePanel();
         string changed = null;
         panel.PropertyChanged += (s, e) => changed = e.PropertyName;
         Assert.True(panel.Collapsed);
         Assert.False(panel.Region.IsVisible(50, 40));
         Assert.True(panel.Region.IsVisible(50, 95));

         panel.Collapsed = false;
         Assert.Equal("Collapsed", changed);
         Assert.True(panel.Region.IsVisible(50, 40));
      }

      [Fact]
      public void ToolBoxCollapsesToItsTitlebar()
      {
         ToolBox box = new ToolBox();
         box.Controls.Add(new Button { Location = new Point(5, 20), Height = 30 });
         int expanded = 50 + 20 - SystemInformation.ToolWindowCaptionHeight;
         box.Collapsed = true;
         Assert.Equal(expanded, box.Height);

         box.AllowCollapse = true;
         Assert.Equal(SystemInformation.ToolWindowCaptionHeight, box.Height);
         box.Collapsed = false;
         Assert.Equal(expanded, box.Height);
      }

      [Fact]
      public void ToolBoxContainerStacksBoxesAndFillsWithTheLast()
      {
         ToolBoxContainer container = new ToolBoxContainer { Size = new Size(200, 300) };
         ToolBox first = new ToolBox { Height = 80 };
         ToolBox last = new ToolBox { Height = 50 };
         container.Controls.AddRange(new Control[] { first, last });
         Assert.Equal(new Rectangle(2, 2, 196, 80), first.Bounds);
         Assert.Equal(first.Bottom + container.SplitterWidth, last.Top);
         Assert.Equal(container.DisplayRectangle.Height, last.Bottom);
      }

      [Fact]
      public void ProgressIndicatorAnimatesOnlyWhileStarted()
      {
         ProgressIndicator progress = new ProgressIndicator { Size = new Size(60, 30) };
         Assert.Equal(new Size(60, 60), progress.Size);
         progress.Start();
         Assert.True(HasDarkPixel(progress));
         progress.Stop();
         Assert.False(HasDarkPixel(progress));
      }

      private static bool HasDarkPixel(Control control)
      {
         using (Bitmap bitmap = Draw(control))
            for (int x = 0; x < bitmap.Width; x++)
               for (int y = 0; y < bitmap.Height; y++)
                  if (bitmap.GetPixel(x, y).R < 100)
                     return true;
         return false;
      }

      [Theory]
      [InlineData(HorizontalLayoutStyle.LeftToRight, 3, 57, 114)]
      [InlineData(HorizontalLayoutStyle.RightToLeft, 143, 89, 108)]
      public void HorizontalLayoutPlacesChildrenInARow(HorizontalLayoutStyle style, int firstX, int secondX, int width)
      {
         Panel panel = Panel(200, 40);
         HorizontalLayout layout = new HorizontalLayout { Spacing = 4, LayoutStyle = style };
         layout.Layout(panel, null);
         Assert.Equal(new Rectangle(firstX, 3, 50, 34), panel.Controls[0].Bounds);
         Assert.Equal(secondX, panel.Controls[1].Left);
         Assert.Equal(width, layout.Width);
      }

      [Fact]
      public void VerticalLayoutStacksChildren()
      {
         Panel panel = Panel(200, 100);
         VerticalLayout layout = new VerticalLayout { Spacing = 4 };
         layout.Layout(panel, null);
         Assert.Equal(new Rectangle(3, 3, 194, 20), panel.Controls[0].Bounds);
         Assert.Equal(new Rectangle(3, 27, 194, 20), panel.Controls[1].Bounds);
         Assert.Equal(54, layout.Height);
      }

      // A panel with the default margin of 3 holding two 50x20 children.
      private static Panel Panel(int width, int height)
      {
         Panel panel = new Panel { Size = new Size(width, height) };
         panel.Controls.Add(new Control { Size = new Size(50, 20) });
         panel.Controls.Add(new Control { Size = new Size(50, 20) });
         return panel;
      }

      [Fact]
      public void ConsoleWindowPassesTypedLinesToConsole()
      {
         using (ConsoleWindow window = new ConsoleWindow())
         {
            Control panel = window.Controls[0];
            TextBox view = (TextBox)panel.Controls[0];
            TextBox input = (TextBox)panel.Controls[1];
            input.Text = "typed line";
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(input, new object[] { new KeyEventArgs(Keys.Enter) });
            Assert.Equal("", input.Text);
            Assert.Equal("typed line", Console.ReadLine());

            Console.WriteLine("written line");
            Assert.Equal("written line\r\n", view.Text);
            Assert.IsType<Icon>(new ComponentResourceManager(typeof(ConsoleWindow)).GetObject("$this.Icon"));
         }
      }
   }
}

/*
 * Drives the Zenvodor.Controls widgets without a running message loop. Key and Mouse call the
 * protected ProcessCmdKey and mouse handlers through reflection, and Draw renders a control into a
 * white bitmap whose pixels the tests inspect. Each test builds one control, pushes input or
 * property changes into it, and asserts on values, raised events, child bounds or drawn pixels. A
 * few tests read private members by name (lastTab, mSelectTimer, OnSelectTimerTick), so renaming
 * those members breaks the tests. The layout tests share the Panel helper, and the console test
 * expects ConsoleWindow to carry lines between its text boxes and Console.
 */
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
         // ProcessCmdKey takes the Message by reference, so Invoke receives it through this array;
         // the tests' controls are never shown, and the handle is zero.
         object[] args = { Message.Create(IntPtr.Zero, 0x0100, IntPtr.Zero, IntPtr.Zero), key };
         // GetMethod on the runtime type finds an override in the control class or the inherited
         // Control version; the returned bool says whether the key was handled, which the Slider
         // test asserts for Right and PageUp.
         return (bool)control.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, args);
      }

      /// <summary>
      /// Returns a new bitmap that the caller must dispose.
      /// </summary>
      private static Bitmap Draw(Control control)
      {
         // The bitmap and the target rectangle both use the control's size, so the whole control
         // is captured at the bitmap's origin.
         Bitmap bitmap = new Bitmap(control.Width, control.Height);
         // A new bitmap starts as transparent black, which HasDarkPixel would count as dark, so it
         // is cleared to white first and every pixel the control leaves unpainted stays light.
         using (Graphics g = Graphics.FromImage(bitmap))
            g.Clear(Color.White);
         control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
         return bitmap;
      }

      /// <summary>
      /// The default range is 0 to 100, as the clamping below shows: 150 becomes 100 and -5 becomes
      /// 0.
      /// </summary>
      [Fact]
      public void SliderKeepsValueWithinRange()
      {
         Slider slider = new Slider { Size = new Size(200, 30) };
         slider.Value = 150;
         Assert.Equal(100m, slider.Value);
         slider.Value = -5;
         Assert.Equal(0m, slider.Value);

         // Starting from 0, Right adds one small step and PageUp one large step, 1 + 10 = 11; both
         // keys report that they were handled.
         Assert.True(Key(slider, Keys.Right));
         Assert.True(Key(slider, Keys.PageUp));
         Assert.Equal(11m, slider.Value);
         // End jumps to 100, and a further Right stays there; Home and then Down likewise stay at
         // 0.
         Key(slider, Keys.End);
         Key(slider, Keys.Right);
         Assert.Equal(100m, slider.Value);
         Key(slider, Keys.Home);
         Key(slider, Keys.Down);
         Assert.Equal(0m, slider.Value);

         // Lowering Maximum below Value pulls Value down to 30. Raising Minimum above Maximum to
         // 40 lifts both Maximum and Value to 40, so Minimum ≤ Value ≤ Maximum holds after each
         // change.
         slider.Value = 50;
         slider.Maximum = 30;
         Assert.Equal(30m, slider.Value);
         slider.Minimum = 40;
         Assert.Equal(40m, slider.Maximum);
         Assert.Equal(40m, slider.Value);
      }

      // Calls the control's protected mouse handler, as the message loop does.
      private static void Mouse(Control control, string handler, MouseButtons button, int x, int y)
      {
         // Builds a MouseEventArgs with one click and zero wheel delta; the handler is named by
         // string, so OnMouseDown, OnMouseMove and OnMouseUp all go through here.
         control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
      }

      [Fact]
      public void SliderFollowsTheMouse()
      {
         // Without buttons and label the 9-pixel thumb travels 191 pixels, one a unit.
         Slider slider = new Slider { ShowButtons = false, LabelPosition = LabelPosition.Disabled, Size = new Size(200, 30), Maximum = 191 };
         // Every press is at half the height, 15 for a 30-pixel slider.
         int middle = slider.Height / 2;
         // A press near the right end, at x 195, sets the value to the Maximum, 191.
         Mouse(slider, "OnMouseDown", MouseButtons.Left, 195, middle);
         Assert.Equal(191m, slider.Value);
         // The second press at 195 now hits the thumb, so moving to 104 drags it: 195 − 104 = 91
         // pixels left, and 191 − 91 = 100.
         Mouse(slider, "OnMouseDown", MouseButtons.Left, 195, middle);
         Mouse(slider, "OnMouseMove", MouseButtons.Left, 104, middle);
         Mouse(slider, "OnMouseUp", MouseButtons.Left, 104, middle);
         Assert.Equal(100m, slider.Value);

         // The thumb moves to the start of the track, so pressing there grabs it.
         slider.Minimum = 100;
         // The range is now 100 to 191, and Value already equals the new Minimum, so press and
         // release at the same x leave it at 100.
         Mouse(slider, "OnMouseDown", MouseButtons.Left, 5, middle);
         Mouse(slider, "OnMouseUp", MouseButtons.Left, 5, middle);
         Assert.Equal(100m, slider.Value);

         // Nothing is drawn above the track, which lies 19 pixels down.
         slider.Height = 60;
         // At 60 pixels high, every pixel in rows 0 to 18 must match BackColor.
         using (Bitmap bitmap = Draw(slider))
            for (int x = 0; x < bitmap.Width; x++)
               for (int y = 0; y < 19; y++)
                  Assert.Equal(slider.BackColor.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
         // Drawing with TickFrequency zero must finish without an exception; the bitmap is
         // disposed straight away.
         slider.TickFrequency = 0;
         Draw(slider).Dispose();
      }

      [Fact]
      public void RadioButtonBoxSelectsOneItem()
      {
         // Adding items to the empty box selects the first one, so SelectedItem is "a" before any
         // input.
         RadioButtonBox box = new RadioButtonBox();
         box.Items.AddRange(new object[] { "a", "b", "c" });
         int changes = 0;
         box.SelectedIndexChanged += (s, e) => changes++;
         Assert.Equal("a", box.SelectedItem);

         box.SelectedItem = "c";
         Assert.Equal(2, box.SelectedIndex);
         // Right from the last index wraps to 0, and Left from 0 wraps back to 2. Together with
         // the change to "c", that makes three SelectedIndexChanged events.
         Key(box, Keys.Right);
         Assert.Equal(0, box.SelectedIndex);
         Key(box, Keys.Left);
         Assert.Equal(2, box.SelectedIndex);
         Assert.Equal(3, changes);
         // An index past the last item is rejected, not clamped.
         Assert.Throws<ArgumentOutOfRangeException>(() => box.SelectedIndex = 3);

         // Removing an item before the selection keeps "c" selected at its new index 1. Removing
         // "c" itself moves the selection to "b", and inserting ahead of "b" keeps it selected.
         box.Items.RemoveAt(0);
         Assert.Equal("c", box.SelectedItem);
         box.Items.RemoveAt(1);
         Assert.Equal("b", box.SelectedItem);
         box.Items.Insert(0, "a");
         Assert.Equal("b", box.SelectedItem);

         // Releasing where the first button was selects nothing once the items are cleared.
         box.Items.Clear();
         Mouse(box, "OnMouseUp", MouseButtons.Left, 8, 8);
         // Arrow keys on an empty box keep SelectedIndex at -1.
         Key(box, Keys.Left);
         Key(box, Keys.Right);
         Assert.Equal(-1, box.SelectedIndex);
         box.Items.Add("d");
         // Once "d" is added to the empty box, Left selects it as the only item.
         Key(box, Keys.Left);
         Assert.Equal("d", box.SelectedItem);

         // Setting Spacing on a box with no items must not throw, and such a box reports a null
         // SelectedItem.
         Assert.Null(new RadioButtonBox { Spacing = 8 }.SelectedItem);
      }

      [Fact]
      public void RadioButtonBoxShowsAndSortsByDisplayMember()
      {
         string texts = "";
         // DisplayMember "X" shows each Point by its X value, and OwnerDraw makes the box raise
         // MeasureButton with that text for each item it measures.
         RadioButtonBox box = new RadioButtonBox { DisplayMember = "X", OwnerDraw = true };
         box.MeasureButton += (s, e) => texts += e.Text + ";";
         box.Items.AddRange(new object[] { new Point(2, 0), new Point(1, 0) });
         // Clearing after AddRange keeps only the measurements made by sorting.
         texts = "";
         // Sorting by displayed text puts Point(1, 0) ahead of Point(2, 0), so the measurements
         // arrive as "1;2;".
         box.Sorted = true;
         Assert.Equal("1;2;", texts);
      }

      [Fact]
      public void RadioButtonBoxTakesItemsFromDataSource()
      {
         RadioButtonBox box = new RadioButtonBox();
         Form form = new Form();
         form.Controls.Add(box);
         // The box gets a parent form and is created before DataSource is set. The array's two
         // strings then fill Items, and the first one is selected.
         box.CreateControl();
         box.DataSource = new[] { "x", "y" };
         Assert.Equal(2, box.Items.Count);
         Assert.Equal("x", box.SelectedItem);
      }

      [Fact]
      public void BooleanBoxToggles()
      {
         // Value starts true, and Right and Space each flip it. Up leaves the count at two, so it
         // raises no ValueChanged here.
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
         // Setting Checked to false leaves an Indeterminate state as it is, while setting it to
         // true forces Checked.
         CheckLine line = new CheckLine { Text = "Check", Size = new Size(150, 20), CheckState = CheckState.Indeterminate };
         line.Checked = false;
         Assert.Equal(CheckState.Indeterminate, line.CheckState);
         line.Checked = true;
         Assert.Equal(CheckState.Checked, line.CheckState);
      }

      [Fact]
      public void CheckLineTogglesOnLeftClicksOnly()
      {
         CheckLine line = new CheckLine { Text = "Check", Size = new Size(150, 20) };
         line.Refresh();
         // A right press and release at (12, 10) leave the line unchecked; the same pair with the
         // left button checks it.
         Mouse(line, "OnMouseDown", MouseButtons.Right, 12, 10);
         Mouse(line, "OnMouseUp", MouseButtons.Right, 12, 10);
         Assert.False(line.Checked);
         Mouse(line, "OnMouseDown", MouseButtons.Left, 12, 10);
         Mouse(line, "OnMouseUp", MouseButtons.Left, 12, 10);
         Assert.True(line.Checked);
      }

      [Fact]
      public void LabelLineLeavesGapForText()
      {
         // A flat line with centred text in a 200×20 control. Row 9 holds the ControlDark line
         // colour near both ends, at x 2 and x 197, but not at x 100, where the text breaks the
         // line.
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
         // Each added tab becomes the selected one, so "Two" is selected after both adds. The
         // TabSelected handler is attached afterwards and counts only the explicit selection.
         TabRow row = new TabRow { Size = new Size(300, 20) };
         row.Tabs.Add("One");
         TabRow.Tab two = row.Tabs.Add("Two");
         Assert.Equal(two, row.SelectedTab);

         int selected = 0;
         row.TabSelected += (s, e) => selected++;
         // Selecting "One" marks it Selected, resets "Two" to Normal and raises TabSelected once.
         row.SelectedTab = row.Tabs["One"];
         Assert.Equal(TabState.Selected, row.Tabs["One"].State);
         Assert.Equal(TabState.Normal, two.State);
         Assert.Equal(1, selected);

         // Removing the selected tab selects the remaining one; removing the last tab, or clearing
         // the row, leaves no selection.
         row.Tabs.Remove("One");
         Assert.Equal(two, row.SelectedTab);
         row.Tabs.Remove("Two");
         Assert.Null(row.SelectedTab);

         row.Tabs.Add("Three");
         row.Tabs.Clear();
         Assert.Null(row.SelectedTab);
      }

      [Fact]
      public void TabRowScrollsToAnAddedTab()
      {
         // Tabs sized to their text; the row then has room for three digit tabs and the long
         // tab, besides the 18 pixels kept for the arrows, so "6" shows only once the window
         // starts at "4" and ends after "6" (index 7).
         TabRow row = new TabRow { Size = new Size(1000, 20), ItemSize = new Size(0, 18) };
         foreach (string text in new[] { "1", "2", "3", "4", "5", "wwwwwwwwwwww" })
            row.Tabs.Add(text);
         row.Width = 2 + 3 * row.Tabs[0].Bounds.Width + row.Tabs[5].Bounds.Width + 1 + 18;
         // Adding "6" selects it, so the row has to scroll for it to become visible.
         row.Tabs.Add("6");
         // lastTab is private and read by name. Its value 7 is one past index 6, where "6" sits,
         // so the visible window runs from "4" at index 3 to index 6.
         int lastTab = (int)typeof(TabRow).GetField("lastTab", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(row);
         Assert.Equal(7, lastTab);
      }

      [Fact]
      public void TabControlFixedTabsShareTheWidth()
      {
         Zenvodor.Controls.TabControl tabs = new Zenvodor.Controls.TabControl { Size = new Size(403, 100) };
         for (int i = 0; i < 4; i++)
            tabs.TabPages.Add("Page " + i);
         // Switching to Fixed shares the 403-pixel width among four pages, and ItemSize.Width
         // becomes 100, the whole-pixel share.
         tabs.SizeMode = TabSizeMode.Fixed;
         Assert.Equal(100, tabs.ItemSize.Width);
      }

      [Fact]
      public void TogglePanelShowsContentOnlyWhenExpanded()
      {
         // A new panel starts collapsed: its Region leaves out (50, 40) and keeps (50, 95).
         // Expanding it adds (50, 40) back and raises PropertyChanged with the name "Collapsed".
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
         // The expanded height follows from the button's bottom, 20 + 30 = 50, plus 20, less the
         // tool-window caption height.
         int expanded = 50 + 20 - SystemInformation.ToolWindowCaptionHeight;
         // Collapsed has no effect on the height while AllowCollapse is false. Enabling
         // AllowCollapse then shrinks the box to the caption height, and clearing Collapsed
         // restores the expanded height.
         box.Collapsed = true;
         Assert.Equal(expanded, box.Height);

         box.AllowCollapse = true;
         Assert.Equal(SystemInformation.ToolWindowCaptionHeight, box.Height);
         box.Collapsed = false;
         Assert.Equal(expanded, box.Height);

         // A right click on the collapse button in the title bar's right end leaves the box.
         Mouse(box, "OnMouseDown", MouseButtons.Right, box.Width - 5, 5);
         Mouse(box, "OnMouseUp", MouseButtons.Right, box.Width - 5, 5);
         Assert.False(box.Collapsed);
         // A left press and release at the same point, 5 pixels in from the right and 5 down,
         // collapses the box.
         Mouse(box, "OnMouseDown", MouseButtons.Left, box.Width - 5, 5);
         Mouse(box, "OnMouseUp", MouseButtons.Left, box.Width - 5, 5);
         Assert.True(box.Collapsed);
      }

      [Fact]
      public void ToolBoxContainerStacksBoxesAndFillsWithTheLast()
      {
         // Boxes are stacked inside a 2-pixel inset: the first keeps its 80-pixel height at (2,
         // 2), with width 200 − 4 = 196.
         ToolBoxContainer container = new ToolBoxContainer { Size = new Size(200, 300) };
         ToolBox first = new ToolBox { Height = 80 };
         ToolBox last = new ToolBox { Height = 50 };
         container.Controls.AddRange(new Control[] { first, last });
         Assert.Equal(new Rectangle(2, 2, 196, 80), first.Bounds);
         // The next box starts one splitter width lower, and the last box is stretched down to the
         // bottom of DisplayRectangle.
         Assert.Equal(first.Bottom + container.SplitterWidth, last.Top);
         Assert.Equal(container.DisplayRectangle.Height, last.Bottom);
      }

      [Fact]
      public void ToolBoxContainerFillsPastHiddenBoxes()
      {
         ToolBoxContainer container = new ToolBoxContainer { Size = new Size(200, 300) };
         ToolBox first = new ToolBox { Height = 80 };
         ToolBox hidden = new ToolBox { Height = 50, Visible = false };
         ToolBox last = new ToolBox { Height = 50, AllowCollapse = true, Collapsed = true };
         // The hidden box keeps its height of 50 but takes no room. The collapsed last box follows
         // the first after a single splitter, and its height fills the rest of DisplayRectangle.
         container.Controls.AddRange(new Control[] { first, hidden, last });
         Assert.Equal(50, hidden.Height);
         Assert.Equal(container.DisplayRectangle.Height, first.Bottom + container.SplitterWidth + last.Height);
         Assert.Equal(first.Bottom + container.SplitterWidth, last.Top);
      }

      [Fact]
      public void ToolBoxContainerSplitterResizesTheBoxesBesideIt()
      {
         // The container lies 300 pixels right in its parent; the splitter under the first box is
         // pressed at y 83 and dragged 20 pixels up.
         Panel parent = new Panel { Size = new Size(600, 400) };
         ToolBoxContainer container = new ToolBoxContainer { Location = new Point(300, 10), Size = new Size(200, 300) };
         ToolBox first = new ToolBox { Height = 80 };
         ToolBox second = new ToolBox { Height = 60 };
         container.Controls.AddRange(new Control[] { first, second, new ToolBox { Height = 50 } });
         parent.Controls.Add(container);
         // The first box spans y 2 to 82, so y 83 lies in the splitter under it. Dragging to 63
         // moves 20 pixels from the first box (80 → 60) to the second (60 → 80), and the second
         // box's Top follows.
         Mouse(container, "OnMouseDown", MouseButtons.Left, 50, 83);
         Mouse(container, "OnMouseMove", MouseButtons.Left, 50, 63);
         Mouse(container, "OnMouseUp", MouseButtons.Left, 50, 63);
         Assert.Equal(60, first.Height);
         Assert.Equal(80, second.Height);
         Assert.Equal(first.Bottom + container.SplitterWidth, second.Top);
      }

      [Fact]
      public void ProgressIndicatorAnimatesOnlyWhileStarted()
      {
         ProgressIndicator progress = new ProgressIndicator { Size = new Size(60, 30) };
         // A 60×30 size is made square at 60×60, following the width.
         Assert.Equal(new Size(60, 60), progress.Size);
         // Once started, the drawing has at least one pixel with red below 100 on the white
         // background; after Stop it has none.
         progress.Start();
         Assert.True(HasDarkPixel(progress));
         progress.Stop();
         Assert.False(HasDarkPixel(progress));
      }

      /// <summary>
      /// Scans every pixel of a white-backed rendering and returns at the first one whose red
      /// channel is below 100; only red is checked.
      /// </summary>
      private static bool HasDarkPixel(Control control)
      {
         using (Bitmap bitmap = Draw(control))
            for (int x = 0; x < bitmap.Width; x++)
               for (int y = 0; y < bitmap.Height; y++)
                  if (bitmap.GetPixel(x, y).R < 100)
                     return true;
         return false;
      }

      [Fact]
      public void PictureFadeBoxKeepsPickingImagesAddedLater()
      {
         // Two images are added after construction. The private timer and its Tick handler are
         // reached by name, the handler is called directly with the timer as sender, and the timer
         // must still be enabled afterwards.
         PictureFadeBox box = new PictureFadeBox();
         box.Images.Add(new Bitmap(4, 4));
         box.Images.Add(new Bitmap(4, 4));
         Timer select = (Timer)typeof(PictureFadeBox).GetField("mSelectTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
         typeof(PictureFadeBox).GetMethod("OnSelectTimerTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { select, EventArgs.Empty });
         Assert.True(select.Enabled);
      }

      [Theory]
      [InlineData(HorizontalLayoutStyle.LeftToRight, 3, 57, 114)]
      [InlineData(HorizontalLayoutStyle.RightToLeft, 143, 89, 114)]
      [InlineData(HorizontalLayoutStyle.Fill, 3, 57, 114)]
      public void HorizontalLayoutPlacesChildrenInARow(HorizontalLayoutStyle style, int firstX, int secondX, int width)
      {
         // Panel 200×40, margin 3, spacing 4: children get height 40 − 6 = 34 at y 3. LeftToRight
         // and Fill put them at x 3 and 3 + 50 + 4 = 57; RightToLeft puts them at 200 − 3 − 4 − 50
         // = 143 and 143 − 4 − 50 = 89. The asserted Width, 114, equals 3 + 50 + 4 + 50 + 4 + 3.
         Panel panel = Panel(200, 40);
         HorizontalLayout layout = new HorizontalLayout { Spacing = 4, LayoutStyle = style };
         // Layout is called directly, with no LayoutEventArgs.
         layout.Layout(panel, null);
         Assert.Equal(new Rectangle(firstX, 3, 50, 34), panel.Controls[0].Bounds);
         Assert.Equal(secondX, panel.Controls[1].Left);
         Assert.Equal(width, layout.Width);
      }

      [Fact]
      public void VerticalLayoutStacksChildren()
      {
         // Children stretch to 200 − 6 = 194 wide, and the second starts at 3 + 20 + 4 = 27.
         // Height 54 equals 3 + 20 + 4 + 20 + 4 + 3.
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
            // The window's first control holds the output box at index 0 and the input box at
            // index 1.
            Control panel = window.Controls[0];
            TextBox view = (TextBox)panel.Controls[0];
            TextBox input = (TextBox)panel.Controls[1];
            input.Text = "typed line";
            // OnKeyDown is protected on Control, so it is looked up there and invoked on the input
            // box. Enter clears the box and makes the typed text the next line that
            // Console.ReadLine returns.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(input, new object[] { new KeyEventArgs(Keys.Enter) });
            Assert.Equal("", input.Text);
            Assert.Equal("typed line", Console.ReadLine());

            // Text written to Console appears in the view followed by "\r\n", and the form's icon
            // is expected in its resources under "$this.Icon".
            Console.WriteLine("written line");
            Assert.Equal("written line\r\n", view.Text);
            Assert.IsType<Icon>(new ComponentResourceManager(typeof(ConsoleWindow)).GetObject("$this.Icon"));
         }
      }
   }
}

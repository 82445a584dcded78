/*
 * Builds one WinForms demo form, sets a fixed pixel position for each control, and runs it on the
 * UI thread. An optional first argument sets a timer that closes the form after that many seconds.
 * CreateForm sets up every control before Add positions and parents it. It fills a PictureFadeBox
 * with bitmaps drawn by Picture and hosts two button panels in LayoutPanel, which leaves all child
 * placement to the LayoutEngine it is given. A background thread loops on Console.ReadLine and
 * writes each line back out until ReadLine returns null.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Zenvodor.Controls;
using TabControl = Zenvodor.Controls.TabControl;

namespace Zenvodor.Controls.Example
{
   /// <summary>
   /// Opens one form holding each control of Zenvodor.Controls and a ConsoleWindow; every line
   /// typed in the ConsoleWindow is read back with Console.ReadLine and echoed. An argument N
   /// closes the form after N seconds.
   /// </summary>
   public static class Program
   {
      /// <summary>
      /// WinForms requires a single-threaded apartment on the UI thread for clipboard,
      /// drag-and-drop and common dialogs.
      /// </summary>
      [STAThread]
      public static void Main(string[] args)
      {
         // This must run before any control is created, or those controls keep the unthemed look.
         Application.EnableVisualStyles();
         Form form = CreateForm();
         if (args.Length > 0)
         {
            // Interval is in milliseconds, so an argument of 5 gives 5000. A non-numeric argument
            // makes int.Parse throw before the form is shown.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = int.Parse(args[0]) * 1000 };
            // A Forms timer raises Tick on the UI thread, so the handler may close the form
            // directly. Closing the main form ends Application.Run.
            timer.Tick += (s, e) => form.Close();
            timer.Start();
         }
         // Blocks here, pumping messages, until the form passed in is closed.
         Application.Run(form);
      }

      private static Form CreateForm()
      {
         Form form = new Form { Text = "Zenvodor.Controls", ClientSize = new Size(1000, 860) };

         RadioButtonBox radio = new RadioButtonBox();
         radio.Items.AddRange(new object[] { "Red", "Green", "Blue" });
         TabRow tabRow = new TabRow { Size = new Size(320, 20) };
         tabRow.Tabs.Add("One");
         tabRow.Tabs.Add("Two");
         tabRow.Tabs.Add("Three");
         TabControl tabControl = new TabControl { Size = new Size(320, 110) };
         tabControl.TabPages.Add("First");
         tabControl.TabPages.Add("Second");
         // TabPages.Add(string) creates a page with that text, so index 0 is the "First" page.
         tabControl.TabPages[0].Controls.Add(new Label { Text = "TabControl page", Location = new Point(8, 8), AutoSize = true });
         // Collapsed is set to false so the docked label below is shown when the form opens.
         TogglePanel toggle = new TogglePanel { Size = new Size(320, 80), Collapsed = false };
         toggle.Controls.Add(new Label { Text = "TogglePanel content", Dock = DockStyle.Fill, BackColor = SystemColors.Info });

         Add(form, 10, 10, new BooleanBox { Size = new Size(200, 20) });
         Add(form, 10, 40, radio);
         Add(form, 10, 75, new Slider { Size = new Size(320, 30), Value = 40 });
         Add(form, 10, 115, tabRow);
         Add(form, 10, 150, tabControl);
         Add(form, 10, 270, toggle);
         Add(form, 10, 360, new CheckLine { Text = "CheckLine", Size = new Size(320, 20), Checked = true });
         Add(form, 10, 390, new LabelLine { Text = "LabelLine", Size = new Size(320, 20), TextAlign = HorizontalAlignment.Center });
         Add(form, 10, 420, new Line { Size = new Size(320, 10) });

         // Controls from here on form a second column at x = 350, beside the 320-pixel-wide first
         // column.
         ToolBoxContainer container = new ToolBoxContainer { Size = new Size(250, 300) };
         ToolBox tools = new ToolBox { Text = "ToolBox", Height = 120 };
         tools.Controls.Add(new Button { Text = "Tool", Location = new Point(10, 30) });
         ToolBox more = new ToolBox { Text = "Collapsible", AllowCollapse = true, RenderingMode = ToolBoxRenderingMode.Gradient };
         more.Controls.Add(new Label { Text = "More tools", Location = new Point(10, 30), AutoSize = true });
         container.Controls.AddRange(new Control[] { tools, more });
         Add(form, 350, 10, container);

         Add(form, 620, 10, new VLabel { Text = "VLabel" });
         ProgressIndicator progress = new ProgressIndicator { Size = new Size(60, 60) };
         progress.Start();
         Add(form, 660, 10, progress);
         PictureFadeBox pictures = new PictureFadeBox { Size = new Size(160, 100) };
         pictures.Images.Add(Picture(Color.SteelBlue, "Picture"));
         pictures.Images.Add(Picture(Color.DarkOrange, "Fade"));
         pictures.Reset();
         Add(form, 740, 10, pictures);

         Add(form, 350, 320, ButtonPanel(new HorizontalLayout { Spacing = 4 }, new Size(300, 34), "Horizontal"));
         Add(form, 660, 320, ButtonPanel(new VerticalLayout { Spacing = 4 }, new Size(120, 100), "Vertical"));

         // A Form can only be added to another control's Controls if TopLevel is false, otherwise
         // WinForms throws. A child form also stays hidden unless Visible is set.
         ConsoleWindow console = new ConsoleWindow { TopLevel = false, Visible = true };
         Add(form, 10, 440, console);
         // Console.ReadLine blocks until a line arrives. If it ran on the UI thread, the message
         // loop and the whole form would freeze.
         Thread echo = new Thread(() =>
         {
            string line;
            while ((line = Console.ReadLine()) != null)
               Console.WriteLine("ReadLine returned: " + line);
         });
         // A background thread does not keep the process alive, so the app exits when the form
         // closes even while ReadLine is still waiting.
         echo.IsBackground = true;
         echo.Start();
         Console.WriteLine("Type a line below and press Enter.");
         return form;
      }

      /// <summary>
      /// Sets the position and then adds the control to the parent; nothing else about the control
      /// is changed.
      /// </summary>
      private static void Add(Control parent, int x, int y, Control control)
      {
         control.Location = new Point(x, y);
         parent.Controls.Add(control);
      }

      /// <summary>
      /// The 160 by 100 bitmap matches the PictureFadeBox size set in CreateForm, so no scaling is
      /// needed for the images to fill it.
      /// </summary>
      private static Bitmap Picture(Color color, string text)
      {
         Bitmap bitmap = new Bitmap(160, 100);
         // Only the Graphics is disposed. The bitmap is returned undisposed, for the caller to
         // keep in the image list.
         using (Graphics g = Graphics.FromImage(bitmap))
         {
            g.Clear(color);
            g.DrawString(text, SystemFonts.DefaultFont, Brushes.White, 10, 10);
         }
         return bitmap;
      }

      /// <summary>
      /// Works with either engine. The vertical panel's three 24-pixel buttons take 72 of its 100
      /// pixels before spacing.
      /// </summary>
      private static Panel ButtonPanel(LayoutEngine engine, Size size, string name)
      {
         Panel panel = new LayoutPanel(engine) { Size = size, BorderStyle = BorderStyle.FixedSingle };
         for (int i = 1; i <= 3; i++)
            panel.Controls.Add(new Button { Text = name + " " + i, Width = 90, Height = 24 });
         return panel;
      }

      /// <summary>
      /// A panel that places its children with the given layout engine.
      /// </summary>
      private class LayoutPanel : Panel
      {
         /// <summary>
         /// The engine is held for the panel's whole life and returned on every layout pass.
         /// </summary>
         private readonly LayoutEngine engine;

         public LayoutPanel(LayoutEngine engine)
         {
            this.engine = engine;
         }

         /// <summary>
         /// WinForms asks this property for the engine that places the children. Overriding it
         /// makes the given engine replace the default Dock and Anchor layout.
         /// </summary>
         public override LayoutEngine LayoutEngine
         {
            get { return engine; }
         }
      }
   }
}

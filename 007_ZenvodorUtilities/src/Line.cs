using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Zenvodor.Utilities
{
   /// <summary>
   /// Represents the style of a line.
   /// </summary>
   [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
   public enum LineStyle
   {
      /// <summary>
      /// The line has a sunken style.
      /// </summary>
      EtchedIn,
      /// <summary>
      /// The line has a raised style.
      /// </summary>
      EtchedOut,
      /// <summary>
      /// The line has a single color.
      /// </summary>
      Flat
   }

   /// <summary>
   /// Represents a control that can be drawn horizontally or vertically.
   /// </summary>
   [System.Drawing.ToolboxBitmap(typeof(Line)),
    System.ComponentModel.ToolboxItem("System.Windows.Forms.Design.AutoSizeToolboxItem,System.Design"),
    System.ComponentModel.DefaultProperty("LineStyle")]
   public class Line : UserControl
   {
      #region Private Fields

      private Orientation orientation;
      private LineStyle lineStyle;
      private IContainer components;

      #endregion

      #region Public Constructors

      /// <summary>
      /// Initialises a new instance of <see cref="Line"/>.
      /// </summary>
      public Line()
      {
         InitializeComponent();
      }

      #endregion

      #region Public Properties

      /// <summary>
      /// Gets or sets the orientation of the line.
      /// </summary>
      [Category("Appearance")]
      [DefaultValue(Orientation.Horizontal)]
      [Description("The orientation of the line.")]
      public Orientation Orientation
      {
         get { return this.orientation; }
         set
         {
            if (this.orientation != value)
            {
               this.orientation = value;
               this.Invalidate();
            }
         }
      }

      /// <summary>
      /// Gets or sets the style of the line.
      /// </summary>
      [Category("Appearance")]
      [DefaultValue(LineStyle.EtchedIn)]
      [Description("The style of the line.")]
      public LineStyle LineStyle
      {
         get { return this.lineStyle; }
         set
         {
            if (this.lineStyle != value)
            {
               this.lineStyle = value;
               this.Invalidate();
            }
         }
      }

      #endregion

      #region DefaultXxx

      protected override System.Drawing.Size DefaultSize
      {
         // A default height of 10 leaves room for the two-pixel line drawn near the middle.
         get { return new Size(150, 10); }
      }

      protected override Padding DefaultMargin
      {
         // No default margin, so the separator sits flush with neighbouring controls in layouts.
         get { return new Padding(0); }
      }

      #endregion

      #region OnXxx

      protected override void OnPaint(PaintEventArgs e)
      {
         base.OnPaint(e);
         
         Point start = Point.Empty;
         Point end = Point.Empty;
         Color topColor = Color.Empty;
         Color bottomColor = Color.Empty;

         // Flat sets only topColor, so bottomColor stays Empty and only one line is drawn
         // below.
         switch (lineStyle)
         {
            case LineStyle.EtchedIn:
               topColor = Color.FromKnownColor(KnownColor.ControlDark);
               bottomColor = Color.FromKnownColor(KnownColor.ControlLight);
               break;
            case LineStyle.EtchedOut:
               topColor = Color.FromKnownColor(KnownColor.ControlLight);
               bottomColor = Color.FromKnownColor(KnownColor.ControlDark);
               break;
            case LineStyle.Flat:
               // The single flat line uses the dark colour and is drawn in the same place as the
               // first etched line.
               topColor = Color.FromKnownColor(KnownColor.ControlDark);
               break;
            default:
               // An undefined style value draws nothing.
               return;
         }

         switch (orientation)
         {
            case Orientation.Horizontal:
               // Top line
               start = new Point(ClientRectangle.X, ClientRectangle.Y + ClientRectangle.Height / 2 - 1);
               end = new Point(start.X + ClientRectangle.Width, start.Y);
               // topColor is drawn in the upper or left position, and bottomColor one pixel below
               // or right of it.
               using (Pen pen = new Pen(topColor))
                  e.Graphics.DrawLine(pen, start, end);

               if (bottomColor != Color.Empty)
               {
                  // Bottom Line
                  start.Offset(0, 1);
                  end.Offset(0, 1);
                  using (Pen pen = new Pen(bottomColor))
                     e.Graphics.DrawLine(pen, start, end);
               }
               break;
            case Orientation.Vertical:
               // Left line
               start = new Point(ClientRectangle.X + ClientRectangle.Width / 2 - 1, ClientRectangle.Y);
               end = new Point(start.X, start.Y + ClientRectangle.Height);
               using (Pen pen = new Pen(topColor))
                  e.Graphics.DrawLine(pen, start, end);

               if (bottomColor != Color.Empty)
               {
                  // Right Line
                  start.Offset(1, 0);
                  end.Offset(1, 0);
                  using (Pen pen = new Pen(bottomColor))
                     e.Graphics.DrawLine(pen, start, end);
               }
               break;
            default:
               return;
         }
      }

      #endregion

      #region Component

      protected override void Dispose(bool disposing)
      {
         // The components container is only disposed when called from Dispose, not from a
         // finalizer.
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.Name = "Line";
      }

      #endregion
   }
}

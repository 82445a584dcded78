using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvodor.Controls
{
    /// <summary>
    /// Control that draws a horizontal or vertical separator line through its middle; the base of
    /// CheckLine and LabelLine.
    /// </summary>
    public class Line : Control, INotifyPropertyChanged
    {
        #region Fields (2)

        private Orientation mOrientation = Orientation.Horizontal;
        private LineStyle mLineStyle = LineStyle.Sunken;

        #endregion

        #region Constructors (1)

        public Line()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        #endregion

        #region Properties (2)

        [Category("Appearance")]
        [DefaultValue(Orientation.Horizontal)]
        public Orientation Orientation
        {
            get { return mOrientation; }
            set
            {
                if (mOrientation != value)
                {
                    mOrientation = value;
                    Invalidate();
                    OnPropertyChanged(new PropertyChangedEventArgs("Orientation"));
                }
            }
        }

        [Category("Appearance")]
        [DefaultValue(LineStyle.Sunken)]
        public LineStyle LineStyle
        {
            get { return mLineStyle; }
            set
            {
                if (mLineStyle != value)
                {
                    mLineStyle = value;
                    Invalidate();
                    OnPropertyChanged(new PropertyChangedEventArgs("LineStyle"));
                }
            }
        }

        #endregion

        #region Events (1)

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods (3)

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null) PropertyChanged(this, e);
        }

        // Draws the line across the whole client area.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawLine(e.Graphics, ClientRectangle);
        }

        // Draws the line through the middle of bounds, along the orientation. Sunken puts the dark
        // edge above (or left of) the light one, Raised the light one first, and Flat draws the
        // dark edge alone. A rectangle with no width or height draws nothing.
        protected void DrawLine(Graphics g, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;

            Color first = SystemColors.ControlDark;
            Color second = SystemColors.ControlLightLight;
            if (mLineStyle == LineStyle.Raised)
            {
                first = SystemColors.ControlLightLight;
                second = SystemColors.ControlDark;
            }

            Point start, end;
            Size step;
            if (mOrientation == Orientation.Horizontal)
            {
                start = new Point(bounds.Left, bounds.Top + bounds.Height / 2 - 1);
                end = new Point(bounds.Right - 1, start.Y);
                step = new Size(0, 1);
            }
            else
            {
                start = new Point(bounds.Left + bounds.Width / 2 - 1, bounds.Top);
                end = new Point(start.X, bounds.Bottom - 1);
                step = new Size(1, 0);
            }

            using (Pen pen = new Pen(first))
                g.DrawLine(pen, start, end);

            if (mLineStyle != LineStyle.Flat)
            {
                using (Pen pen = new Pen(second))
                    g.DrawLine(pen, start + step, end + step);
            }
        }

        #endregion
    }
}

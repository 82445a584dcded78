using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Zenvodor.Controls.Design;

namespace Zenvodor.Controls
{
    [Designer(typeof(TogglePanelDesigner), typeof(IDesigner))]
    public class TogglePanel : Control, INotifyPropertyChanged
    {
        private PropertyChangedEventHandler propertyChanged = null;
        private bool collapsed = true;
        private TabAlignment alignment = TabAlignment.Bottom;

        private ToggleButton button = new ToggleButton();

        public TogglePanel()
        {
            Size = new Size(100, 100);
            SetStyle(ControlStyles.ContainerControl | ControlStyles.UserPaint |
                ControlStyles.Opaque | ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.Transparent;
        }

        [Category("Behavior")]
#if !DEBUG
        [DefaultValue(true)]
#endif
        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                if (collapsed != value)
                {
                    collapsed = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Collapsed"));
                    UpdateRegion();
                    Invalidate();
                }
            }
        }

        [Category("Appearance")]
        [DefaultValue(TabAlignment.Bottom)]
        public TabAlignment Alignment
        {
            get { return alignment; }
            set
            {
                if (alignment != value)
                {
                    alignment = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Alignment"));
                    ResizeButton();
                    UpdateRegion();
                    Invalidate();
                }
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;

                switch (alignment)
                {
                    case TabAlignment.Bottom:
                        r.Height -= ToggleButton.Height;
                        break;
                    case TabAlignment.Left:
                        r.Width -= ToggleButton.Height;
                        r.Offset(ToggleButton.Height, 0);
                        break;
                    case TabAlignment.Right:
                        r.Width -= ToggleButton.Height;
                        break;
                    case TabAlignment.Top:
                        r.Height -= ToggleButton.Height;
                        r.Offset(0, ToggleButton.Height);
                        break;
                    default:
                        throw new Exception(string.Format("Unknown Alignment {0}", alignment));
                }

                return r;
            }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (propertyChanged != null) propertyChanged(this, e);
        }

        #endregion

        private void ResizeButton()
        {
            Point location;
            Size size;

            switch (alignment)
            {
                case TabAlignment.Bottom:
                    location = new Point((Width - ToggleButton.Width) / 2, Height - ToggleButton.Height);
                    size = new Size(ToggleButton.Width, ToggleButton.Height);
                    break;
                case TabAlignment.Left:
                    location = new Point(0, (Height - ToggleButton.Width) / 2);
                    size = new Size(ToggleButton.Height, ToggleButton.Width);
                    break;
                case TabAlignment.Right:
                    location = new Point(Width - ToggleButton.Height, (Height - ToggleButton.Width) / 2);
                    size = new Size(ToggleButton.Height, ToggleButton.Width);
                    break;
                case TabAlignment.Top:
                    location = new Point((Width - ToggleButton.Width) / 2, 0);
                    size = new Size(ToggleButton.Width, ToggleButton.Height);
                    break;
                default:
                    throw new Exception(string.Format("Unknown Alignment {0}", alignment));
            }

            button.Rectangle = new Rectangle(location, size);
        }

        private void UpdateRegion()
        {
            Region r = new Region(button.Rectangle);
            if (!collapsed || DesignMode) r.Union(DisplayRectangle);
            Region = r;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeButton();
            UpdateRegion();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                if (button.Rectangle.Contains(e.Location))
                {
                    button.State = System.Windows.Forms.VisualStyles.PushButtonState.Pressed;
                    Capture = true;
                    Invalidate();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (Capture)
            {
                Capture = false;

                if (button.Rectangle.Contains(e.Location))
                {
                    button.State = System.Windows.Forms.VisualStyles.PushButtonState.Hot;
                    this.Collapsed = !this.collapsed;
                }
                else
                {
                    button.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
                }

                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (button.Rectangle.Contains(e.Location))
            {
                if (e.Button == MouseButtons.Left)
                    button.State = System.Windows.Forms.VisualStyles.PushButtonState.Pressed;
                else
                    button.State = System.Windows.Forms.VisualStyles.PushButtonState.Hot;
            }
            else
            {
                button.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            }

            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            button.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (DesignMode)
            {
                using (Brush b = new SolidBrush(Parent.BackColor))
                {
                    e.Graphics.FillRectangle(b, button.Rectangle);
                }
            }
            else
            {
                PaintBackground(e.Graphics, button.Rectangle);
            }
        }

        private void PaintBackground(Graphics g, Rectangle rect)
        {
            if (Parent != null)
            {
                rect.Offset(Location);
                PaintEventArgs e = new PaintEventArgs(g, rect);
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                try
                {
                    g.TranslateTransform(-Location.X, -Location.Y);
                    InvokePaintBackground(Parent, e);
                    InvokePaint(Parent, e);
                }
                finally
                {
                    g.Restore(state);
                    rect.Offset(-Location.X, -Location.Y);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            ButtonRenderer.DrawButton(e.Graphics, button.Rectangle, button.State);

            ArrowDirection dir;

            switch (alignment)
            {
                case TabAlignment.Bottom:
                    dir = collapsed ? ArrowDirection.Up : ArrowDirection.Down;
                    break;
                case TabAlignment.Left:
                    dir = collapsed ? ArrowDirection.Right : ArrowDirection.Left;
                    break;
                case TabAlignment.Right:
                    dir = collapsed ? ArrowDirection.Left : ArrowDirection.Right;
                    break;
                case TabAlignment.Top:
                    dir = collapsed ? ArrowDirection.Down : ArrowDirection.Up;
                    break;
                default:
                    throw new Exception(string.Format("Unknown Alignment {0}", alignment));
            }

            Point[] arrow = ToggleButton.GetArrow(button.Rectangle, dir);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.FillPolygon(SystemBrushes.ControlLightLight, arrow);
            e.Graphics.DrawPolygon(SystemPens.ControlDarkDark, arrow);

        }

        internal class ToggleButton
        {
            public const int Width = 60;
            public const int Height = 12;
            private Rectangle rectangle = Rectangle.Empty;
            private System.Windows.Forms.VisualStyles.PushButtonState state = System.Windows.Forms.VisualStyles.PushButtonState.Normal;

            public ToggleButton()
            {
            }

            public Rectangle Rectangle
            {
                get { return rectangle; }
                set { rectangle = value; }
            }

            public System.Windows.Forms.VisualStyles.PushButtonState State
            {
                get { return state; }
                set { state = value; }
            }

            public static Point[] GetArrow(Rectangle rect, ArrowDirection direction)
            {
                Point[] pts = new Point[Width / 5 + 2];
                Point p = rect.Location;

                switch (direction)
                {
                    case ArrowDirection.Up:
                        p.Offset(15, 3);
                        pts[0] = new Point(p.X, p.Y + 3);
                        pts[1] = new Point(p.X + 5, p.Y);
                        pts[2] = new Point(p.X + 10, p.Y + 3);
                        pts[3] = new Point(p.X + 15, p.Y);
                        pts[4] = new Point(p.X + 20, p.Y + 3);
                        pts[5] = new Point(p.X + 25, p.Y);
                        pts[6] = new Point(p.X + 30, p.Y + 3);

                        pts[7] = new Point(p.X + 30, p.Y + 5);
                        pts[8] = new Point(p.X + 25, p.Y + 2);
                        pts[9] = new Point(p.X + 20, p.Y + 5);
                        pts[10] = new Point(p.X + 15, p.Y + 2);
                        pts[11] = new Point(p.X + 10, p.Y + 5);
                        pts[12] = new Point(p.X + 5, p.Y + 2);
                        pts[13] = new Point(p.X, p.Y + 5);
                        break;
                    case ArrowDirection.Down:
                        p.Offset(15, 3);
                        pts[0] = new Point(p.X, p.Y);
                        pts[1] = new Point(p.X + 5, p.Y + 3);
                        pts[2] = new Point(p.X + 10, p.Y);
                        pts[3] = new Point(p.X + 15, p.Y + 3);
                        pts[4] = new Point(p.X + 20, p.Y);
                        pts[5] = new Point(p.X + 25, p.Y + 3);
                        pts[6] = new Point(p.X + 30, p.Y);

                        pts[7] = new Point(p.X + 30, p.Y + 2);
                        pts[8] = new Point(p.X + 25, p.Y + 5);
                        pts[9] = new Point(p.X + 20, p.Y + 2);
                        pts[10] = new Point(p.X + 15, p.Y + 5);
                        pts[11] = new Point(p.X + 10, p.Y + 2);
                        pts[12] = new Point(p.X + 5, p.Y + 5);
                        pts[13] = new Point(p.X, p.Y + 2);
                        break;
                    case ArrowDirection.Left:
                        p.Offset(3, 15);
                        pts[0] = new Point(p.X + 3, p.Y);
                        pts[1] = new Point(p.X, p.Y + 5);
                        pts[2] = new Point(p.X + 3, p.Y + 10);
                        pts[3] = new Point(p.X, p.Y + 15);
                        pts[4] = new Point(p.X + 3, p.Y + 20);
                        pts[5] = new Point(p.X, p.Y + 25);
                        pts[6] = new Point(p.X + 3, p.Y + 30);

                        pts[7] = new Point(p.X + 5, p.Y + 30);
                        pts[8] = new Point(p.X + 2, p.Y + 25);
                        pts[9] = new Point(p.X + 5, p.Y + 20);
                        pts[10] = new Point(p.X + 2, p.Y + 15);
                        pts[11] = new Point(p.X + 5, p.Y + 10);
                        pts[12] = new Point(p.X + 2, p.Y + 5);
                        pts[13] = new Point(p.X + 5, p.Y);
                        break;
                    case ArrowDirection.Right:
                        p.Offset(3, 15);
                        pts[0] = new Point(p.X, p.Y);
                        pts[1] = new Point(p.X + 3, p.Y + 5);
                        pts[2] = new Point(p.X, p.Y + 10);
                        pts[3] = new Point(p.X + 3, p.Y + 15);
                        pts[4] = new Point(p.X, p.Y + 20);
                        pts[5] = new Point(p.X + 3, p.Y + 25);
                        pts[6] = new Point(p.X, p.Y + 30);

                        pts[7] = new Point(p.X + 2, p.Y + 30);
                        pts[8] = new Point(p.X + 5, p.Y + 25);
                        pts[9] = new Point(p.X + 2, p.Y + 20);
                        pts[10] = new Point(p.X + 5, p.Y + 15);
                        pts[11] = new Point(p.X + 2, p.Y + 10);
                        pts[12] = new Point(p.X + 5, p.Y + 5);
                        pts[13] = new Point(p.X + 2, p.Y);
                        break;
                    default:
                        throw new ArgumentException(string.Format("Unknown ArrowDirection {0}", direction), "direction");
                }

                return pts;
            }
        }
    }
}

/*
 * Draws a spinning ring of circles. A timer steps value through 1 to circles, and each paint turns
 * the ring by value steps of 360/circles degrees while alpha rises circle by circle, so the bright
 * end seems to travel. Start and Stop drive the timer, AnimationSpeed sets its interval, and the
 * control keeps itself square.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvodor.Controls
{
    public class ProgressIndicator : Control
    {
        private bool autoStart;
        private Color circleColor = Color.FromArgb(20, 20, 20);
        private float circleSize = 1.0f;
        private uint circles = 8;
        /// <summary>
        /// Must not exceed circles; only the VisibleCircles setter checks this.
        /// </summary>
        private uint visibleCircles = 8;
        /// <summary>
        /// Current step, from 1 to circles; it sets the ring's rotation and wraps in IncreaseValue.
        /// </summary>
        private int value = 1;
        /// <summary>
        /// Timer interval in milliseconds, held between 10 and 400 by AnimationSpeed.
        /// </summary>
        private int interval = 100;
        private bool stopped = true;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer;

        public ProgressIndicator()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            if (AutoStart)
                timer.Start();
        }

        /// <summary>
        /// Gets or sets the base color of the circles. 
        /// </summary>
        [Description("The base color for the circles.")]
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "20, 20, 20")]
        public Color CircleColor
        {
            get { return circleColor; }
            set
            {
                if (circleColor != value)
                {
                    circleColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of the circles. 
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(1.0f)]
        [Description("The scale of the circles, ranging from 0.1 to 1.0")]
        public float CircleSize
        {
            get { return circleSize; }
            set 
            {
                if (circleSize != value)
                {
                    // Out-of-range values are clamped, not rejected: 0.05 becomes 0.1 and 2
                    // becomes 1.0.
                    if (value < 0.1f)
                        circleSize = 0.1f;
                    else if (value > 1.0f)
                        circleSize = 1.0f;
                    else
                        circleSize = value;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of circles used in the animation.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(8)]
        [Description("The number of circles used in the animation.")]
        public uint Circles
        {
            get { return circles; }
            set
            {
                if (circles != value)
                {
                    circles = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of visible during the animation.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(8)]
        [Description("The number of visible circles used in the animation.")]
        public uint VisibleCircles
        {
            get { return visibleCircles; }
            set
            {
                if (visibleCircles != value)
                {
                    // Checked against the current Circles, so raising both means setting Circles
                    // first.
                    if (value > circles)
                        throw new ArgumentOutOfRangeException("value", "Number of visible circles cannot be higher than Circles.");
                    visibleCircles = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets if the animation should start automatically.
        /// </summary>
        [Category("Behavior")]
        [Description("Indicates if the animation should start automatically.")]
        [DefaultValue(false)]
        public bool AutoStart
        {
            get { return autoStart; }
            set
            {
                if (autoStart != value)
                {
                    autoStart = value;
                    // In design mode, turning AutoStart on calls Stop instead, so the designer
                    // shows the still ring.
                    if (autoStart && !DesignMode)
                        Start();
                    else
                        Stop();
                }
            }
        }

        /// <summary>
        /// Gets or sets the animation speed, rangin from 0 to 100, where 100 is the fastest and 0 the slowest.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(75)]
        [Description("The animation speed.")]
        public int AnimationSpeed
        {
            // Inverse of the setter with integer division: the default interval 100 gives (400 -
            // 100) / 4 = 75.
            get { return ((-interval + 400) / 4); }
            set
            {
                // Speed maps to 400 - 4*speed ms and is then clamped: 0 gives 400, 75 gives 100,
                // and 100 gives 0, which becomes 10 and reads back as 97. A value large enough to
                // overflow the product throws instead.
                int v = checked(400 - (value * 4));
                if (v < 10)
                    interval = 10;
                else if (v > 400)
                    interval = 400;
                else
                    interval = v;
                timer.Interval = interval;
            }
        }

        /// <summary>
        /// Starts the animation.
        /// </summary>
        public void Start()
        {
            timer.Interval = interval;
            stopped = false;
            timer.Start();
        }

        /// <summary>
        /// Stops the animation.
        /// </summary>
        public void Stop()
        {
            timer.Stop();
            // Resetting value puts the ring back at its first step for the still drawing and the
            // next Start.
            value = 1;
            stopped = true;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            float rotation = 360.0f / circles;
            System.Drawing.Drawing2D.GraphicsState g = e.Graphics.Save();

            // Moving the origin to the centre makes every rotation turn around the middle of the
            // control.
            e.Graphics.TranslateTransform(this.Width / 2.0f, this.Height / 2.0f);
            // The whole ring is turned by value steps; with 8 circles each step is 45 degrees,
            // which is what makes it spin.
            e.Graphics.RotateTransform(rotation * value);
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            for (int i = 1; i <= circles; i++)
            {
                // Circle i gets alpha 255*i/visibleCircles. Circles past VisibleCircles (all of them
                // when it is 0) are drawn fully transparent. Example: 8 circles with 4 visible give
                // 63, 127, 191, 255, then 0 for the rest.
                int alpha = ((int)(255.0f * (i / (float)visibleCircles)));
                if (i > visibleCircles)
                    alpha = 0;
                // When stopped, every circle gets alpha 31 whatever its position.
                Color newColor = Color.FromArgb(stopped ? 31 : alpha, circleColor);
                using (SolidBrush brush = new SolidBrush(newColor))
                {
                    // Circle size scales with Width. At Width 90 and CircleSize 1, the diameter is
                    // 20 and x is 0, so the circle sits at (10, 10) from the centre. At CircleSize
                    // 0.5, the diameter is 10 and it sits at (20, 20).
                    float d = 4.5f / circleSize;
                    float diameter = Width / d;
                    float x = (Width / 4.5f) - diameter;
                    float x2 = (Width / 9.0f) + x;
                    float y2 = (Height / 9.0f) + x;
                    e.Graphics.FillEllipse(brush, x2, y2, diameter, diameter);
                    // Turning after each circle places the next one a further 360/circles degrees
                    // round the ring.
                    e.Graphics.RotateTransform(rotation);
                }
            }

            e.Graphics.Restore(g);
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            SetNewSize();
            base.OnResize(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            SetNewSize();
            base.OnSizeChanged(e);
        }

        private void SetNewSize()
        {
            // Both sides take the larger one; setting Size raises these events again, but that
            // pass computes the same square.
            int max = Math.Max(Width, Height);
            Size = new Size(max, max); 
        }

        private void IncreaseValue()
        {
            // Wraps after the last step: with 8 circles, 8 goes back to 1.
            if (value + 1 <= circles)
                value++;
            else
                value = 1;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                IncreaseValue();
                Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns the timer, so disposing it disposes the timer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the timer inside components so Dispose releases it, wires its tick to
        /// OnTimerTick and sets the 50x50 starting size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            this.timer.Tick += new EventHandler(OnTimerTick);

            this.Size = new System.Drawing.Size(50, 50);
            this.ResumeLayout();
        }
    }
}

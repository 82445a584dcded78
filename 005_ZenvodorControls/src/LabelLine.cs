/*
 * Draws a horizontal line with a caption set into it, splitting the line around the text; with no
 * text or in vertical orientation, Line paints the plain line alone. Layout is recomputed on every
 * paint from TextAlign and the measured text size, so the property setters only invalidate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvodor.Controls
{
    // A control that draws a line with text.
    public class LabelLine : Line
    {
        #region Constants

        /// <summary>
        /// Padding between text and line.
        /// </summary>
        protected const int TextSpacing = 4;

        #endregion

        #region Fields (2) 

        // Text alignment.
        private HorizontalAlignment mTextAlign = HorizontalAlignment.Left;

        /// <summary>
        /// Caption text; when it is empty, a plain line is drawn.
        /// </summary>
        private string mText = string.Empty;

        #endregion

        #region Constructors (1) 


        public LabelLine() { }

        #endregion

        #region Properties (2) 

        /// <summary>
        /// Gets or sets the line text.
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return mText; }
            set
            {
                if (mText != value)
                {
                    mText = value;
                    // Invalidate is enough because nothing is cached: OnPaint measures and places
                    // the text every time.
                    Invalidate();
                    OnPropertyChanged(new PropertyChangedEventArgs("Text"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the text alignment.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(HorizontalAlignment.Left)]
        [Description("")]
        public HorizontalAlignment TextAlign
        {
            get { return mTextAlign; }
            set
            {
                if (mTextAlign != value)
                {
                    mTextAlign = value;
                    Invalidate();
                    OnPropertyChanged(new PropertyChangedEventArgs("TextAlign"));
                }
            }
        }

        #endregion

        #region Methods (1) 

        // Draw the line and text.
        protected override void OnPaint(PaintEventArgs e)
        {
            // There is nothing to cut out of the line, so the plain line from Line is used.
            if (string.IsNullOrEmpty(mText) || Orientation == Orientation.Vertical)
            {
                base.OnPaint(e);
                return;
            }

            // Initialize text format flags.
            TextFormatFlags textFlags = TextFormatFlags.VerticalCenter
                | TextFormatFlags.NoPadding;

            // Get text size.
            Rectangle bounds = ClientRectangle;
            Point loc = bounds.Location;
            Size size = TextRenderer.MeasureText(e.Graphics, Text, Font, ClientSize, textFlags);

            // Determine text position.
            switch (TextAlign)
            {
                case HorizontalAlignment.Left:
                    // Left and Right alignment keep the text 8 pixels from the matching edge.
                    loc.X += 8;
                    break;
                case HorizontalAlignment.Right:
                    loc.X = bounds.Right - size.Width - 8;
                    break;
                case HorizontalAlignment.Center:
                    // Example: a width of 200 and text 50 wide give (200 - 50) / 2 = 75.
                    loc.X += (int)Math.Floor((float)(bounds.Width - size.Width) / 2);
                    break;
            }
            loc.Y += (int)Math.Floor((float)(bounds.Height - size.Height) / 2);

            // Draw text.
            Rectangle rect = new Rectangle(loc, size);
            TextRenderer.DrawText(e.Graphics, Text, Font, rect,
                ForeColor, textFlags);

            // Inflating by TextSpacing on each side leaves a 4 pixel gap between the text and both
            // line segments, which fill the rest of the width at full height.
            rect.Inflate(TextSpacing, 0);
            DrawLine(e.Graphics, new Rectangle(bounds.X, bounds.Y, 
                rect.Left - bounds.X, bounds.Height));
            DrawLine(e.Graphics, new Rectangle(rect.Right, bounds.Y,
                bounds.Right - rect.Right, bounds.Height));
        }

        #endregion
    }
}

/*
 * Event data and delegate types for the radio button box's owner-draw hooks. One set of data
 * carries measuring input in and the size back out; the other carries what a handler needs to draw
 * a button's text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvodor.Controls {
    /// <summary>
    /// Passed once per item during layout. The control reads Size back after the handler returns
    /// and sizes that button's text area from it.
    /// </summary>
    public class MeasureButtonEventArgs : EventArgs
    {
        private Graphics    mGraphics;
        private string      mText;
        private Font        mFont;
        private Size        mSize;
        
        public MeasureButtonEventArgs(Graphics graphics, string text, Font font)
        {
            mGraphics = graphics;
            mText   = text;
            mFont   = font;
        }

        public Graphics Graphics
        {
            get { return mGraphics; }
        }

        public string Text
        {
            get { return mText; }
        }
        
        public Font Font
        {
            get { return mFont; }
        }

        /// <summary>
        /// Starts empty. A handler that leaves it empty gets a zero-sized text area.
        /// </summary>
        public Size Size
        {
            get { return mSize; }
            set { mSize = value; }
        }
    }

    /// <summary>
    /// Passed for each button during painting, after its glyph is drawn.
    /// </summary>
    public class DrawButtonEventArgs : EventArgs
    {
        private Graphics    mGraphics;
		private string      mText;
        private Rectangle   mBounds;
        private Font        mFont;
        private Color       mForeColor;
        
        public DrawButtonEventArgs(Graphics graphics, string text, Rectangle bounds, Font font, Color foreColor)
        {
            mGraphics   = graphics;
			mText       = text;
            mBounds     = bounds;
            mFont       = font;
            mForeColor  = foreColor;
        }

        public Graphics Graphics
        {
            get { return mGraphics; }
        }

        public string Text
        {
            get { return mText; }
        }
        
        /// <summary>
        /// The button's text rectangle, to the right of the glyph.
        /// </summary>
        public Rectangle Bounds
        {
            get { return mBounds; }
        }
        
        public Font Font
        {
            get { return mFont; }
        }

        /// <summary>
        /// The control's ForeColor, or the system gray text colour when the control is disabled.
        /// </summary>
        public Color ForeColor
        {
            get { return mForeColor; }
        }
    }

    /// <summary>
    /// Handler type for the control's MeasureButton event.
    /// </summary>
    public delegate void MeasureButtonEventHandler(object sender, MeasureButtonEventArgs e);

    /// <summary>
    /// Handler type for the control's DrawButton event.
    /// </summary>
    public delegate void DrawButtonEventHandler(object sender, DrawButtonEventArgs e);
}

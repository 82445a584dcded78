/*
 * Draws a horizontal line broken by a themed check box and its caption, and lets the left mouse
 * button toggle that box. GetContentRect measures the glyph and caption, places them by TextAlign,
 * and caches the result in mContentRect. The mouse handlers use that rectangle for hit-testing,
 * and OnPaint uses it to split the line into two segments. The mouse handlers also keep mHover and
 * mMouseDown current, and GetState combines them with Enabled and CheckState to choose the glyph
 * look. A press inside the content followed by a release raises Click and flips Checked, while in
 * vertical orientation Line does all the painting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Zenvodor.Controls
{
    /// <summary>
    /// Control that draws a line with a check box.
    /// </summary>
    public class CheckLine : Line
    {
        #region Constants

        /// <summary>
        /// Text spacing from check box.
        /// </summary>
        protected const int TextSpacing = 4;

        #endregion

        #region Fields (6) 

        /// <summary>
        /// Sets where the check box and caption group sits across the width; Left and Right keep an
        /// 8 pixel margin from the matching control edge.
        /// </summary>
        private HorizontalAlignment mTextAlign = HorizontalAlignment.Left;
        /// <summary>
        /// Backing store for CheckState; Checked is derived from it rather than stored, so only
        /// Checked reads as true and Indeterminate reads as false.
        /// </summary>
        private CheckState mCheckState = CheckState.Unchecked;

        // Text
        private string mText = string.Empty;

        // Bounds of the check box and its text.
        private Rectangle mContentRect = Rectangle.Empty;

        // True if mouse is hovering over the check box text.
        private bool mHover;

        // True if left mouse down on the text (preparing for a 'click').
        private bool mMouseDown;

        #endregion

        #region Constructors (1) 

        public CheckLine() { }

        #endregion

        #region Properties (5) 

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
                    // Refresh is used rather than Invalidate because the override recomputes
                    // mContentRect at once, so hit-testing matches the new caption width before
                    // the next paint.
                    Refresh();
                    OnPropertyChanged(new PropertyChangedEventArgs("Text"));
                }
            }
        }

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
                    Refresh();
                    OnPropertyChanged(new PropertyChangedEventArgs("TextAlign"));
                }
            }
        }

        [Category("Behavior")]
        [DefaultValue(CheckState.Unchecked)]
        public CheckState CheckState
        {
            get { return mCheckState; }
            set
            {
                if (mCheckState != value)
                {
                    mCheckState = value;
                    Refresh();
                    OnPropertyChanged(new PropertyChangedEventArgs("CheckState"));
                    // Raised after the property notification, so handlers already see the new
                    // value.
                    OnCheckStateChanged(EventArgs.Empty);
                }
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool Checked
        {
            get { return mCheckState == CheckState.Checked; }
            set
            {
                // Compared through the getter: from Indeterminate, setting false does nothing
                // because Checked already reads false, while setting true moves to Checked.
                if (Checked != value)
                {
                    if (value)
                        CheckState = CheckState.Checked;
                    else
                        CheckState = CheckState.Unchecked;
                    // The CheckState setter has already raised its own notifications, so one
                    // toggle fires CheckStateChanged first and CheckedChanged second.
                    OnPropertyChanged(new PropertyChangedEventArgs("Checked"));
                    OnCheckedChanged(EventArgs.Empty);
                }
            }
        }

        // True if mouse is hovering over the check box.
        private bool Hover
        {
            get
            {
                return mHover;
            }
            set
            {
                if (mHover != value)
                {
                    mHover = value;
                    // Hover changes only the glyph look, not the layout, so a plain repaint is
                    // enough and no remeasure is needed.
                    Invalidate();
                }
            }
        }

        #endregion

        #region Events (2)

        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        #endregion

        #region Methods (10)

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            if (CheckedChanged != null) CheckedChanged(this, e);
        }

        protected virtual void OnCheckStateChanged(EventArgs e)
        {
            if (CheckStateChanged != null) CheckStateChanged(this, e);
        }


        // Returns the drawing state of the check box.
        private CheckBoxState GetState()
        {
            // Fallback for a CheckState value outside the three handled cases.
            CheckBoxState checkState = CheckBoxState.UncheckedNormal;
            switch (CheckState)
            {
                case CheckState.Checked:
                    // Disabled takes priority over hover and press, and pressed shows only while
                    // the pointer is still over the content, so dragging off during a press falls
                    // back to the hot or normal look.
                    if (!Enabled)
                        checkState = CheckBoxState.CheckedDisabled;
                    else if (mHover)
                    {
                        if (mMouseDown)
                            checkState = CheckBoxState.CheckedPressed;
                        else
                            checkState = CheckBoxState.CheckedHot;
                    }
                    else
                        checkState = CheckBoxState.CheckedNormal;
                    break;
                case CheckState.Indeterminate:
                    if (!Enabled)
                        checkState = CheckBoxState.MixedDisabled;
                    else if (mHover)
                    {
                        if (mMouseDown)
                            checkState = CheckBoxState.MixedPressed;
                        else
                            checkState = CheckBoxState.MixedHot;
                    }
                    else
                        checkState = CheckBoxState.MixedNormal;
                    break;
                case CheckState.Unchecked:
                    if (!Enabled)
                        checkState = CheckBoxState.UncheckedDisabled;
                    else if (mHover)
                    {
                        if (mMouseDown)
                            checkState = CheckBoxState.UncheckedPressed;
                        else
                            checkState = CheckBoxState.UncheckedHot;
                    }
                    else
                        checkState = CheckBoxState.UncheckedNormal;
                    break;
            }
            return checkState;
        }

        // Returns the bounds of the check box and its text.
        private Rectangle GetContentRect(Graphics g)
        {
            // These are the same flags OnPaint uses, so the measured caption width matches the
            // drawn one.
            TextFormatFlags textFlags = TextFormatFlags.VerticalCenter
                | TextFormatFlags.NoPadding;
            Rectangle bounds = ClientRectangle;
            Point loc = bounds.Location;

            // Get check box size.
            Size p = CheckBoxRenderer.GetGlyphSize(g, GetState());

            // Calculate the text width.
            Size t = Size.Empty;
            // Starts as the glyph alone at the client origin; the caption width and gap are added
            // next, and the location is replaced at the end.
            mContentRect = new Rectangle(loc, p);
            if (Text != null)
            {
                // The caption is measured with ClientSize as the proposed size.
                t = TextRenderer.MeasureText(g, Text, Font, ClientSize, textFlags);
                mContentRect.Width += t.Width + TextSpacing;
            }

            //
            // Calculate position of content (checkbox + text) from the align property.
            //
            switch (TextAlign)
            {
                case HorizontalAlignment.Left:
                    loc.X += 8;
                    break;
                case HorizontalAlignment.Right:
                    // The right edge of the group ends 8 pixels inside the client area.
                    loc.X = bounds.Right - mContentRect.Width - 8;
                    break;
                case HorizontalAlignment.Center:
                    // Example: a client width of 200 and content 67 wide give 133 / 2 = 66.5,
                    // floored to 66.
                    loc.X += (int)Math.Floor((float)(bounds.Width - mContentRect.Width) / 2);
                    break;
            }
            // Centres on the taller of glyph and caption; a 20 pixel high control with glyph 13
            // and text 15 gives (20 - 15) / 2 = 2.5, floored to 2.
            loc.Y += (int)Math.Floor((float)(bounds.Height - Math.Max(p.Height, t.Height)) / 2);

            // Writing the location back to the field keeps mouse hit-testing in step with what is
            // painted.
            mContentRect.Location = loc;
            return mContentRect;
        }

        // Repaints from scratch.
        public override void Refresh()
        {
            // Reset.
            mContentRect = Rectangle.Empty;
            // Layout depends on font and theme metrics and no paint Graphics exists here, so a
            // temporary one is created and disposed right after.
            using (Graphics g = CreateGraphics())
                GetContentRect(g);

            base.Refresh();
        }

        // Clear the hover highlight when mouse leaves control.
        protected override void OnMouseLeave(EventArgs e)
        {
            Hover = false;
            base.OnMouseLeave(e);
        }

        // Show hover highlight if mouse is over the control.
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Hit-tests against the rectangle cached by the most recent layout pass.
            Hover = mContentRect.Contains(e.Location);

            base.OnMouseMove(e);
        }

        // Record if left mouse down is over the check box. It is
        // still not triggered a 'click' event until mouse up.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Presses outside the content, or with another button, are ignored, so clicking the
            // line part never toggles.
            if (e.Button == MouseButtons.Left && mContentRect.Contains(e.Location))
            {
                mMouseDown = true;
                Invalidate();
            }

            base.OnMouseDown(e);
        }

        // When left button mouse up on the check box, triggers a 'click'
        // event.
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (mMouseDown)
            {
                // Click is raised before the toggle, so Click handlers still read the previous
                // Checked value.
                OnClick(EventArgs.Empty);
                Checked = !Checked;
                mMouseDown = false;
                Invalidate();
            }

            base.OnMouseUp(e);
        }

        // Draws the check box and text.
        protected override void OnPaint(PaintEventArgs e)
        {
            // A vertical line gets no check box.
            if (Orientation == Orientation.Vertical)
            {
                base.OnPaint(e);
                return;
            }

            // Initialize text format flags.
            TextFormatFlags textFlags = TextFormatFlags.VerticalCenter
                | TextFormatFlags.NoPadding;

            // Also refreshes mContentRect as a side effect, which keeps hit-testing current after
            // resizes.
            Rectangle box = GetContentRect(e.Graphics);

            //
            // Draw checkbox.
            //
            CheckBoxRenderer.DrawCheckBox(e.Graphics, box.Location, GetState());

            if (!string.IsNullOrEmpty(Text))
            {
                // The caption starts after the glyph plus TextSpacing.
                Rectangle bounds = box;
                Size p = CheckBoxRenderer.GetGlyphSize(e.Graphics, GetState());
                bounds.Width -= p.Width - TextSpacing;
                bounds.X += p.Width + TextSpacing;
                TextRenderer.DrawText(e.Graphics, Text, Font, bounds, ForeColor, textFlags);
            }

            // Widening the box by 4 on each side leaves a gap between the content and both line
            // segments.
            box.Inflate(4, 0);
            // The left segment runs from the client edge to the gap and the right one from the gap
            // to the far edge, each at full client height.
            DrawLine(e.Graphics, new Rectangle(ClientRectangle.X, ClientRectangle.Y,
                box.Left - ClientRectangle.X, ClientSize.Height));
            DrawLine(e.Graphics, new Rectangle(box.Right, ClientRectangle.Y,
                ClientRectangle.Right - box.Right, ClientSize.Height));
        }

        #endregion
    }
}

/*
 * Hosts ToolBox children that a lazily created ToolBoxLayout stacks top to bottom inside a display
 * area shrunk by the control's own Padding. The user can drag a horizontal line to move space
 * between two neighbouring boxes. A left press inside the display area records a start line in
 * screen coordinates and XOR-draws it, and each move erases and redraws the active line. On
 * release both lines are erased, the child above the start point grows by the drag distance and
 * the child below shrinks by the same amount, and layout resumes so the boxes are restacked.
 * AllowResize gates all of this.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Layout;
using System.Drawing.Design;
using Zenvodor.Controls.Design;
using System.ComponentModel.Design.Serialization;
using Zenvodor.Controls;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Zenvodor.Controls
{
	[ToolboxItem(typeof(Zenvodor.Controls.Design.ToolBoxContainerToolboxItem)), Designer(typeof(Zenvodor.Controls.Design.ToolBoxContainerDesigner), typeof(IDesigner))]
	public class ToolBoxContainer : Control
	{
		/// <summary>
		/// Created on the first read of LayoutEngine and reused for the life of the control.
		/// </summary>
		private ToolBoxLayout layoutEngine;
		/// <summary>
		/// Current drag line in screen coordinates; it is XOR-drawn, so it must be erased at its
		/// old place before it moves.
		/// </summary>
		private Rectangle activeSplitter;
		/// <summary>
		/// True from a left press inside the display area until release; while set, mouse moves
		/// redraw the line instead of setting the cursor.
		/// </summary>
		private bool mouseDown;
		private Padding padding = new Padding(2, 2, 2, 2);
		private bool fillLast = true;
		/// <summary>
		/// Drag start line in screen coordinates; reset to Empty after each release.
		/// </summary>
		private Rectangle startSplitter = Rectangle.Empty;
		private bool allowResize = true;
		/// <summary>
		/// Gap between stacked boxes used by ToolBoxLayout, and part of the offsets used to find
		/// the boxes on either side of a drag.
		/// </summary>
		protected int splitterWidth = 2;

		public ToolBoxContainer()
		{
			// ResizeRedraw repaints the whole control on every size change;
			// SupportsTransparentBackColor must be set before the transparent BackColor below is
			// accepted.
			base.SetStyle(ControlStyles.ResizeRedraw, true);
			base.SetStyle(ControlStyles.ContainerControl, true);
			base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
			base.DoubleBuffered = true;
			this.LayoutEngine.InitLayout(base.Controls, BoundsSpecified.All);
		}

        /// <summary>
        /// Hidden from the property grid and from designer code generation; the value passes
        /// straight through to the base.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

		/// <summary>
		/// A Transparent default matches the value set in the constructor, so the designer does not
		/// serialize it.
		/// </summary>
		[Category("Appearance"), DefaultValue(typeof(Color), "Transparent"), Description("The background color of the component.")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}


		/// <summary>
		/// Kept in a field of its own; because it shrinks DisplayRectangle, a change re-lays out
		/// and repaints.
		/// </summary>
		[Description("The padding of the container area."), DefaultValue(typeof(Padding), "2, 2, 2, 2"), Category("Appearance")]
		public Padding Padding
		{
			get
			{
				return this.padding;
			}
			set
			{
				if (this.padding != value)
				{
					this.padding = value;
					base.PerformLayout();
					base.Invalidate();
				}
			}
		}

		public override Rectangle DisplayRectangle
		{
			get
			{
				// Example: a 200 by 100 client area with padding 2 on every side gives (2, 2, 196,
				// 96); ToolBoxLayout stacks boxes inside it, and mouse presses outside it start no
				// drag.
				Rectangle displayRectangle = base.DisplayRectangle;
				displayRectangle.Offset(this.padding.Left, this.padding.Top);
				displayRectangle.Width -= this.padding.Horizontal;
				displayRectangle.Height -= this.padding.Vertical;
				return displayRectangle;
			}
		}

		/// <summary>
		/// Passed to ToolBoxLayout, which grows the last expanded box toward the bottom when this
		/// is set; a change only re-lays out.
		/// </summary>
		[Category("Behavior"), Description(""), DefaultValue(true)]
		public bool FillLast
		{
			get
			{
				return this.fillLast;
			}
			set
			{
				if (this.fillLast != value)
				{
					this.fillLast = value;
					base.PerformLayout();
				}
			}
		}

		public override LayoutEngine LayoutEngine
		{
			get
			{
				if (this.layoutEngine == null)
				{
					this.layoutEngine = new ToolBoxLayout();
				}
				return this.layoutEngine;
			}
		}

		protected override void InitLayout()
		{
			base.InitLayout();
			// Resumes with the pending layout performed, so children are placed once the control
			// is initialized.
			base.ResumeLayout(true);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Restacks the children so their widths and the filled last box follow the new size.
			base.PerformLayout();
		}

		/// <summary>
		/// Checked first by every mouse handler and by DrawMoveIndicator; changing it triggers no
		/// layout or repaint.
		/// </summary>
		[DefaultValue(true), Category("Behavior"), Description("Defines whether or not the user will be allowed to resize the toolboxes in this container.")]
		public bool AllowResize
		{
			get
			{
				return this.allowResize;
			}
			set
			{
				if (this.allowResize != value)
				{
					this.allowResize = value;
				}
			}
		}

		[Category("Behavior"), Description("The width of the splitter area."), DefaultValue(2)]
		public int SplitterWidth
		{
			get
			{
				return this.splitterWidth;
			}
			set
			{
				// A change alters the gaps between boxes, so it re-lays out and repaints.
				if (this.splitterWidth != value)
				{
					this.splitterWidth = value;
					base.PerformLayout();
					base.Invalidate();
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!this.allowResize)
			{
				return;
			}
			// Any left press in the display area starts a drag, not only one on a gap; the line
			// spans the width inside the horizontal padding and is 2 pixels tall whatever
			// SplitterWidth is.
			if (e.Button == MouseButtons.Left && this.DisplayRectangle.Contains(e.Location))
			{
				this.mouseDown = true;
				Size size = new Size(base.Width - this.padding.Horizontal, 2);
				Point location = new Point(this.padding.Left, e.Y);
				// ControlPaint.FillReversibleRectangle works in screen coordinates, so the line is
				// converted from client coordinates.
				this.startSplitter = new Rectangle(base.PointToScreen(location), size);
				this.activeSplitter = this.startSplitter;
				this.DrawMoveIndicator(this.startSplitter);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (!this.allowResize)
			{
				return;
			}
			if (this.mouseDown)
			{
				// Drawing the same XOR rectangle again erases it, so the old line goes before the
				// new one is drawn at the pointer's Y.
				this.DrawMoveIndicator(this.activeSplitter);
				Point location = new Point(this.padding.Left, e.Y);
				this.activeSplitter.Location = base.PointToScreen(location);
				this.DrawMoveIndicator(this.activeSplitter);
				return;
			}
			// Outside a drag the cursor becomes a split cursor over the display area; only
			// OnMouseLeave restores it.
			if (this.DisplayRectangle.Contains(e.Location))
			{
				base.Cursor = Cursors.HSplit;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			Control childAtPoint;
			Point client;

			base.OnMouseUp(e);

			if (!this.allowResize)
			{
				return;
			}
			// Layout stays suspended while both heights change, so the first change does not
			// restack the children before the second probe.
			base.SuspendLayout();
			// Erases the start and active lines drawn during the drag.
			this.DrawMoveIndicator(this.startSplitter);
			this.DrawMoveIndicator(this.activeSplitter);
			base.Invalidate(this.startSplitter);
			base.Invalidate(this.activeSplitter);
			// Positive when dragged down; for example, a start at screen Y 100 and a release at Y
			// 130 give 30.
			int dragDistance = this.activeSplitter.Y - this.startSplitter.Y;
			// Probes above the drag start, past the gap and the padding: with a start at client Y
			// 100, SplitterWidth 2 and vertical padding 4, the probe is at Y 94, and the box found
			// there grows by the drag distance.
			client = base.PointToClient(this.startSplitter.Location);
			client.X += this.padding.Left;
			client.Y -= this.splitterWidth + this.padding.Vertical;
			childAtPoint = base.GetChildAtPoint(client);
			if (childAtPoint != null)
			{
				childAtPoint.Height += dragDistance;
			}
			client = base.PointToClient(this.startSplitter.Location);
			client.X += this.padding.Left;
			// Probes below the drag start, where the child below the splitter still lies while
			// layout is suspended, shifted down past the grown child above when dragged down.
			client.Y += this.splitterWidth + Math.Max(dragDistance, 0) + this.padding.Vertical;
			// With a drag of 30 the probe is at 100 + 2 + 30 + 4 = 136; the box there shrinks by
			// 30, so the two heights keep their sum. A miss on either side leaves that side
			// unchanged.
			childAtPoint = base.GetChildAtPoint(client);
			if (childAtPoint != null)
			{
				childAtPoint.Height -= dragDistance;
			}
			// Clears the drag state, then performs the pending layout, which restacks the boxes at
			// their new heights.
			this.mouseDown = false;
			this.startSplitter = Rectangle.Empty;
			this.activeSplitter = Rectangle.Empty;
			base.ResumeLayout(true);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			if (!this.allowResize)
			{
				return;
			}
			// Keeps the split cursor while a drag is in progress.
			if (!this.mouseDown)
			{
				base.Cursor = Cursors.Arrow;
			}
		}
		
		private void DrawMoveIndicator(Rectangle rect)
		{
			if (!this.allowResize)
			{
				return;
			}
			// A reversible fill inverts the screen pixels, so a second call with the same
			// rectangle restores them.
			ControlPaint.FillReversibleRectangle(rect, Color.Black);
		}

	}
}

/*
 * Draws a control's text turned a quarter turn anticlockwise, so it reads from bottom to top. With
 * AutoSize on, the control is sized from the measured text with width and height swapped, and it
 * is resized again on every text or font change. OnPaint picks a path by Renderer. Default and
 * Plain fill the back color, rotate the Graphics and draw the text, and Default draws a gradient
 * title strip first. TabRenderer hands the bounds and text to TabRenderer.DrawTab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using Zenvodor.Controls.Design;
using System.Drawing.Text;
using ContentAlignment = System.Drawing.ContentAlignment;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Zenvodor.Controls
{
	/// <summary>
	/// Selects which OnPaint path is used; Default is the field's initial value.
	/// </summary>
	public enum VLabelRenderer
	{
		Plain,
		Default,
		TabRenderer
	}

	[ToolboxBitmap(typeof(Zenvodor.Controls.VLabel), "Resources.VLabel.bmp"), Description("Provides vertically aligned text."), Designer(typeof(Zenvodor.Controls.Design.VLabelDesigner), typeof(IDesigner))]
	public class VLabel : Control
	{
		private VLabelRenderer renderer = VLabelRenderer.Default;
		private ContentAlignment textAlign = ContentAlignment.MiddleLeft;
		/// <summary>
		/// Own field behind the AutoSize override; when set, PaintText also centres the text and
		/// ignores TextAlign.
		/// </summary>
		private bool autoSize = true;

		public VLabel()
			: base()
		{
			// DoubleBuffer with AllPaintingInWmPaint paints off-screen in one pass;
			// SupportsTransparentBackColor must be set before the transparent BackColor below is
			// accepted.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);

			BackColor = Color.Transparent;
		}

		[Description("The Renderer used when painting the control."), DefaultValue(VLabelRenderer.Default), Category("Appearance")]
		public VLabelRenderer Renderer
		{
			get
			{
				return this.renderer;
			}
			set
			{
				if (this.renderer != value)
				{
					this.renderer = value;
					Invalidate();
				}
			}
		}


		/// <summary>
		/// Used only when AutoSize is off; PaintText maps it onto the rotated text space.
		/// </summary>
		[Category("Appearance"), Description(""), DefaultValue(ContentAlignment.MiddleLeft)]
		public ContentAlignment TextAlign
		{
			get
			{
				return this.textAlign;
			}
			set
			{
				if (this.textAlign != value)
				{
					this.textAlign = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
		public override bool AutoSize
		{
			get
			{
				return this.autoSize;
			}
			set
			{
				if (this.autoSize != value)
				{
					this.autoSize = value;
					// Turning AutoSize on resizes the control at once; turning it off keeps the
					// current size.
					if (this.autoSize)
						this.Size = this.FitSize;
				}
			}
		}

		private Size FitSize
		{
			get
			{
				Size fitSize;
				
				using (Graphics g = CreateGraphics())
				{
					SizeF fitF = g.MeasureString(Text, Font);
					// The text height becomes the control width and the text length its height,
					// plus 4 and 10 pixels of slack; text measuring 60 by 13 gives a 17 by 70
					// control, with fractions truncated.
					fitSize = new Size((int)fitF.Height + 4, (int)fitF.Width + 10);
				}
				return fitSize;
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			if (this.autoSize)
				this.Size = this.FitSize;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.autoSize)
				this.Size = this.FitSize;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Any other renderer value paints nothing beyond the base.
			switch (this.renderer)
			{
				case VLabelRenderer.Default:
					this.PaintDefault(e.Graphics);
					return;
				case VLabelRenderer.TabRenderer:
					this.PaintWithTabRenderer(e.Graphics);
					return;
				case VLabelRenderer.Plain:
					this.PaintPlain(e.Graphics);
					return;
			}
		}

		private void PaintWithTabRenderer(Graphics g)
		{
			Rectangle bounds = this.ClientRectangle;
			// The height shrinks by one pixel before the client bounds go to TabRenderer.DrawTab
			// with TabState.Selected and left alignment.
			bounds.Height -= 1;
			TabRenderer.DrawTab(g, bounds, this.Text, this.Font, TabState.Selected, TabAlignment.Left);
		}

		private void PaintDefault(Graphics g)
		{
			using (Brush brush = new SolidBrush(BackColor))
			{
				g.FillRectangle(brush, ClientRectangle);
			}
			g.SmoothingMode = SmoothingMode.HighQuality;
			// Translate then rotate maps a drawing point (x, y) to screen (y, Height - x), so x
			// runs up from the bottom edge and y runs right across the width; the drawing space is
			// Height wide and Width tall.
			g.TranslateTransform(0.0f, ClientSize.Height);
			g.RotateTransform(-90f);
			this.PaintTitlebar(g);
			this.PaintText(g);
		}

		private void PaintPlain(Graphics g)
		{
			using (Brush brush = new SolidBrush(BackColor))
			{
				g.FillRectangle(brush, ClientRectangle);
			}
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.TranslateTransform(0.0f, ClientSize.Height);
			// Same rotation as PaintDefault, without the title strip.
			g.RotateTransform(-90f);
			this.PaintText(g);
		}

		private void PaintTitlebar(Graphics g)
		{
			// In rotated space this 6-unit strip runs along the control's left edge for its full
			// height, and RoundedRectangle.Create is asked to round its top corners with radius 3.
			Rectangle rect = new Rectangle(1, 1, ClientSize.Height - 1, 6);
			RectangleCorners roundedCorners = RectangleCorners.Top;
			Point p1 = new Point(rect.X, rect.Top);
			Point p2 = new Point(rect.X, rect.Bottom);

			// The gradient runs from Highlight at the strip's rotated top to InactiveBorder at its
			// bottom.
			using (LinearGradientBrush brush = new LinearGradientBrush(p1, p2, SystemColors.Highlight, SystemColors.InactiveBorder))
			using (GraphicsPath path = RoundedRectangle.Create(rect, 3, roundedCorners))
			{
				g.FillPath(brush, path);
				g.DrawPath(SystemPens.ControlDarkDark, path);
			}

			// The body below the strip is filled with InactiveBorder.
			rect = new Rectangle(1, 6, ClientSize.Height - 1, ClientSize.Width - 1);
			g.FillRectangle(SystemBrushes.InactiveBorder, rect);
			p1 = new Point(rect.X, rect.Top);
			p2 = new Point(rect.X, rect.Bottom);

			// In rotated space this line at x 1 falls near the control's bottom edge, and the copy
			// offset by the rect width falls at its top edge.
			g.DrawLine(SystemPens.ControlDarkDark, p1, p2);

			p1.Offset(rect.Width, 0);
			p2.Offset(rect.Width, 0);
			g.DrawLine(SystemPens.ControlDarkDark, p1, p2);
		}

		private void PaintText(Graphics g)
		{
			using (Brush textBrush = new SolidBrush(ForeColor))
			{
				Rectangle bounds = ClientRectangle;
				// Swaps width and height into rotated space: a 17 by 70 client gives (0, 0, 70,
				// 17), which is inset to (4, 2, 62, 13) and shifted down to (4, 4, 62, 13).
				RectangleF rectF = new RectangleF(bounds.Y, ClientRectangle.X, ClientSize.Height, ClientSize.Width);
				rectF.Inflate(-4f, -2f);
				rectF.Offset(0f, 2f);

				// NoWrap keeps the text on one line, and NoClip lets it draw past the rectangle.
				StringFormat format = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
				
				if (this.autoSize)
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
				}
				else
				{
					// Alignments are named for the rotated space: Alignment runs along the text,
					// so Near lands at the control's bottom, and LineAlignment runs across it, so
					// Near lands at its left edge.
					switch (this.textAlign)
					{
						case ContentAlignment.BottomCenter:
							format.Alignment = StringAlignment.Center;
							format.LineAlignment = StringAlignment.Far;
							break;
						case ContentAlignment.BottomLeft:
							format.Alignment = StringAlignment.Near;
							format.LineAlignment = StringAlignment.Far;
							break;
						case ContentAlignment.BottomRight:
							format.Alignment = StringAlignment.Far;
							format.LineAlignment = StringAlignment.Far;
							break;
						case ContentAlignment.MiddleCenter:
							format.Alignment = StringAlignment.Center;
							format.LineAlignment = StringAlignment.Center;
							break;
						case ContentAlignment.MiddleLeft:
							format.Alignment = StringAlignment.Near;
							format.LineAlignment = StringAlignment.Center;
							break;
						case ContentAlignment.MiddleRight:
							format.Alignment = StringAlignment.Far;
							format.LineAlignment = StringAlignment.Center;
							break;
						case ContentAlignment.TopCenter:
							format.Alignment = StringAlignment.Center;
							format.LineAlignment = StringAlignment.Near;
							break;
						case ContentAlignment.TopLeft:
							format.Alignment = StringAlignment.Near;
							format.LineAlignment = StringAlignment.Near;
							break;
						case ContentAlignment.TopRight:
							format.Alignment = StringAlignment.Far;
							format.LineAlignment = StringAlignment.Near;
							break;
					}
				}
				g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
				g.DrawString(Text, Font, textBrush, rectF, format);
				format.Dispose();
			}
		}
	}
}

namespace Zenvodor.Controls
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.Drawing.Text;
	using System.Windows.Forms.VisualStyles;
	using System.Windows.Forms.Design;
	using Zenvodor.Controls.Design;

	/// <summary>
	/// A control suitable for displaying tools in a ToolBox.
	/// </summary>
	[Designer(typeof(ToolBoxDesigner))]
	[DefaultProperty("Text")]
	[DefaultEvent("CollapsedChanged")]
	public class ToolBox : Control
	{
		/// <summary>
		/// Defaults to the first ToolBoxRenderingMode value, which the DefaultValue attribute on
		/// RenderingMode declares to be Styled.
		/// </summary>
		private ToolBoxRenderingMode renderingMode;
		private bool collapsed;
		private bool allowCollapse;
		private bool hover;
		private bool pressed;
		private Color titlebarForeColor = SystemColors.ControlLight;
		private Color titlebarBackColor = SystemColors.ControlDark;
		private Color titlebarGradientColor = SystemColors.ControlDarkDark;
		private Color titlebarBorderColor = SystemColors.ControlDarkDark;
		private Color contentBackColor = SystemColors.ControlLightLight;
		private Color gradientColor = SystemColors.ControlLight;
		private BorderStyle borderStyle = BorderStyle.FixedSingle;
		private bool titlebarBorder = true;
		private ToolBoxGradientMode gradientMode = ToolBoxGradientMode.Vertical;

		/// <summary>
		/// Initializes a new instance of the ToolBox class.
		/// </summary>
		public ToolBox()
		{
			// The default size lets a freshly dropped control show its title bar and some body.
			Size = new Size(100, 100);
			// ContainerControl lets the ToolBox host child controls. ResizeRedraw repaints on
			// resize, because the layout depends on Width and Height. AllPaintingInWmPaint with
			// DoubleBuffer draws the title bar, button and body off-screen in one pass, so they do
			// not flicker.
			SetStyle(ControlStyles.ContainerControl | ControlStyles.ResizeRedraw |
				ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Occurs when the titlebar is being painted.
		/// </summary>
		public event PaintTitlebarEventHandler PaintTitlebar;

		/// <summary>
		/// Occurs when the collapse button is being painted.
		/// </summary>
		public event PaintCollapseButtonEventHandler PaintCollapseButton;

		/// <summary>
		/// Occurs when the background is being painted.
		/// </summary>
		public event PaintBackgroundEventHandler PaintBackground;

		/// <summary>
		/// Occurs when the Collapsed property has changed.
		/// </summary>
		public event EventHandler CollapsedChanged;

		/// <summary>
		/// Occurs when the AllowCollapse property has changed.
		/// </summary>
		public event EventHandler AllowCollapseChanged;

		/// <summary>
		/// Gets or sets the color of the titlebar text.
		/// </summary>
		[Category("Colors")]
		[Description("The color of the titlebar text.")]
		[DefaultValue(typeof(Color), "ControlLight")]
		public Color TitlebarForeColor
		{
			get { return titlebarForeColor; }
			set
			{
				if (titlebarForeColor != value)
				{
					titlebarForeColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the background color of the titlebar.
		/// </summary>
		[Category("Colors")]
		[DefaultValue(typeof(Color), "ControlDark")]
		[Description("The background color of the titlebar.")]
		public Color TitlebarBackColor
		{
			get { return titlebarBackColor; }
			set
			{
				if (titlebarBackColor != value)
				{
					titlebarBackColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the background gradient color of the titlebar.
		/// </summary>
		[Category("Colors")]
		[DefaultValue(typeof(Color), "ControlDarkDark")]
		[Description("The background gradient color of the titlebar.")]
		public Color TitlebarGradientColor
		{
			get { return titlebarGradientColor; }
			set
			{
				if (titlebarGradientColor != value)
				{
					titlebarGradientColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the border color of the titlebar.
		/// </summary>
		[DefaultValue(typeof(Color), "ControlDarkDark")]
		[Category("Colors")]
		[Description("The border color of the titlebar.")]
		public Color TitlebarBorderColor
		{
			get { return titlebarBorderColor; }
			set
			{
				if (titlebarBorderColor != value)
				{
					titlebarBorderColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the background color of the content area.
		/// </summary>
		[Category("Colors")]
		[DefaultValue(typeof(Color), "ControlLightLight")]
		[Description("The background color of the content area.")]
		public Color ContentBackColor
		{
			get { return contentBackColor; }
			set
			{
				if (contentBackColor != value)
				{
					contentBackColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the background gradient color of the content area.
		/// </summary>
		[DefaultValue(typeof(Color), "ControlLight")]
		[Category("Colors")]
		[Description("The background gradient color of the content area.")]
		public Color GradientColor
		{
			get { return gradientColor; }
			set
			{
				if (gradientColor != value)
				{
					gradientColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Rendering mode used to draw the toolbox.
		/// </summary>
		[Description("The Rendering mode used to draw the toolbox.")]
		[Category("Appearance")]
		[DefaultValue(ToolBoxRenderingMode.Styled)]
		public ToolBoxRenderingMode RenderingMode
		{
			get { return renderingMode; }
			set
			{
				if (renderingMode != value)
				{
					// DisplayRectangle depends on the rendering mode, so children are laid out
					// again as well as repainted.
					renderingMode = value;
					Invalidate();
					PerformLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the internal border style.
		/// </summary>
		[Description("The internal border style. Not used if RenderingMode is Styled")]
		[Category("Appearance")]
		[DefaultValue(BorderStyle.FixedSingle)]
		public BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set
			{
				if (borderStyle != value)
				{
					// In the non-styled modes the border style changes the DisplayRectangle inset,
					// so a layout pass is needed as well as a repaint.
					borderStyle = value;
					Invalidate();
					PerformLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to show a border around the titlebar
		/// </summary>
		[Category("Appearance")]
		[Description("Sets whether to show a border around the titlebar.")]
		[DefaultValue(true)]
		public bool TitlebarBorder
		{
			get { return titlebarBorder; }
			set
			{
				if (titlebarBorder != value)
				{
					titlebarBorder = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets how the titlebar and background should be rendered.
		/// </summary>
		[DefaultValue(ToolBoxGradientMode.Vertical)]
		[Description("Indicates how the titlebar and background should be rendered.")]
		[Category("Appearance")]
		public ToolBoxGradientMode GradientMode
		{
			get { return gradientMode; }
			set
			{
				if (gradientMode != value)
				{
					gradientMode = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the rectangle that represents the internal display area of the ToolBox.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				// Child controls are placed below the title bar and inside the border drawn for
				// the current mode. For example, a 100x100 control with a 16px title in Styled
				// mode and no padding gives (1,17,98,82).
				Rectangle displayRect = base.DisplayRectangle;
				displayRect.Height -= TitlebarHeight;
				displayRect.Offset(0, TitlebarHeight);

				switch (renderingMode)
				{
					case ToolBoxRenderingMode.Styled:
					case ToolBoxRenderingMode.StyledBox:
						// The styled modes draw a 1px outline around the body, so the inset is 1px
						// on every side.
						displayRect.Inflate(-1, -1);
						break;
					default:
						// Non-styled painting shifts the body down by 1px (see OnPaintBackground),
						// so the client area follows that shift.
						displayRect.Height -= 1;
						displayRect.Offset(0, 1);
						switch (borderStyle)
						{
							case BorderStyle.FixedSingle:
							case BorderStyle.Fixed3D:
								displayRect.Inflate(-2, -2);
								break;
						}
						break;
				}
				// Padding is applied last, inside the title and border insets.
				displayRect.Size -= Padding.Size;
				displayRect.Offset(Padding.Left, Padding.Top);
				return displayRect;
			}
		}

		/// <summary>
		/// Gets or sets the title to display in the titlebar of the ToolBox
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Description("The title to display in the titlebar of the ToolBox")]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				// The title is painted by this control, not by the base class, so a change needs
				// an explicit repaint.
				if (base.Text != value)
				{
					base.Text = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the panel is in the collapsed state.
		/// </summary>
		[Category("Appearance")]
		[Description("Indicates whether the panel is in the collapsed state.")]
		[DefaultValue(false)]
		public bool Collapsed
		{
			get { return collapsed; }
			set
			{
				if (collapsed != value)
				{
					// The field is set before the event so that handlers already read the new
					// state.
					collapsed = value;
					OnCollapsedChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the ToolBox is allowed to collapse
		/// </summary>
		[DefaultValue(false)]
		[Category("Appearance")]
		[Description("Indicates whether the toolbox is allowed to collapse.")]
		public bool AllowCollapse
		{
			get { return allowCollapse; }
			set
			{
				if (allowCollapse != value)
				{
					allowCollapse = value;
					OnAllowCollapseChanged();
				}
			}
		}

		/// <summary>
		/// Gets a value indicating the height of the titlebar.
		/// </summary>
		private int TitlebarHeight
		{
			// The height follows the system tool-window caption height, so it can change with
			// system metrics or DPI rather than being fixed.
			get { return SystemInformation.ToolWindowCaptionHeight; }
		}

		/// <summary>
		/// Raises the CollapsedChanged event.
		/// </summary>
		protected virtual void OnCollapsedChanged()
		{
			// Handlers run before the resize, so during CollapsedChanged the Height still holds
			// its old value.
			if (CollapsedChanged != null)
			{
				CollapsedChanged(this, EventArgs.Empty);
			}
			CollapseExpand();
		}

		/// <summary>
		/// Raises the AllowCollapseChanged event.
		/// </summary>
		protected virtual void OnAllowCollapseChanged()
		{
			if (AllowCollapseChanged != null)
			{
				AllowCollapseChanged(this, EventArgs.Empty);
			}
			// Turning AllowCollapse off forces the expanded height. Turning it on with Collapsed
			// already true shrinks the control immediately.
			CollapseExpand();
		}

		/// <summary>
		/// Collapses or expands the toolbox as necessary.
		/// </summary>
		private void CollapseExpand()
		{
			// Collapsed is only honoured while AllowCollapse is true. Otherwise the control always
			// takes the expanded height.
			bool collapse = Collapsed;

			if (!AllowCollapse)
			{
				collapse = false;
			}

			if (collapse)
			{
				// When collapsed, only the title bar stays visible.
				this.Height = TitlebarHeight;
			}
			else
			{
				// The expanded height is recomputed from the current child positions, not restored
				// from a saved value.
				this.Height = ExpandedHeight;
			}
			Invalidate();
		}

		/// <summary>
		/// Gets the calculated height required to fit child controls inside the toolbox.
		/// </summary>
		private int ExpandedHeight
		{
			get
			{
				// With no children, the body is given a 3px strip below the title bar.
				int maxChildY = TitlebarHeight + 3;

				if (this.Controls.Count > 0)
				{
					// The height reaches the lowest child bottom, plus a bottom margin equal to
					// the gap between the title bar and the topmost child. For example, with a
					// 16px title and children spanning Top=20 to Bottom=80, the height is 80 + (20
					// - 16) = 84.
					maxChildY = 0;
					int minY = Int32.MaxValue;

					foreach (Control control in this.Controls)
					{
						if (maxChildY < control.Bottom)
							maxChildY = control.Bottom;
						if (minY > control.Top)
							minY = control.Top;
					}

					maxChildY += minY - TitlebarHeight;
				}

				return maxChildY;
			}
		}

		/// <summary>
		/// Gets a rectangle that represents the area of the toolbox reserved for the collapse box.
		/// </summary>
		private Rectangle CollapseBox
		{
			get
			{
				Rectangle rect = new Rectangle();
				int titlebarHeight = TitlebarHeight;

				// Up to 17px, the box is a square as tall as the title bar, flush with the
				// top-right corner.
				if (titlebarHeight <= 17)
				{
					rect.Size = new Size(titlebarHeight, titlebarHeight);
					rect.Location = new Point(Width - titlebarHeight, 0);
				}
				else
				{
					// Taller title bars keep a 17x17 box centred vertically, with the same gap on
					// the right. For example, a 23px title gives padding 3 and a box at (Width-20,
					// 3).
					int padding = (titlebarHeight - 17) / 2;

					rect.Size = new Size(17, 17);
					rect.Location = new Point(Width - 17 - padding, padding);
				}

				return rect;
			}
		}

		/// <summary>
		/// Raises the MouseMove event
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (allowCollapse)
			{
				// Hover tracking only happens while collapsing is allowed. The Hover setter
				// ignores repeated values, so moving within the box does not repaint.
				if (CollapseBox.Contains(e.Location))
				{
					this.Hover = true;
				}
				else
				{
					this.Hover = false;
				}
			}
		}

		/// <summary>
		/// Raises the MouseLeave event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			if (allowCollapse && hover)
			{
				// Clears the hot look and the hand cursor when the pointer leaves the whole
				// control.
				Hover = false;
			}
		}

		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (allowCollapse)
			{
				if (CollapseBox.Contains(e.Location))
				{
					Pressed = true;
				}
			}
		}

		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (allowCollapse)
			{
				// A release anywhere ends the press; the toggle happens only when the left button
				// is released inside the collapse box.
				Pressed = false;
				if (e.Button == MouseButtons.Left && CollapseBox.Contains(e.Location))
				{
					Collapsed = !Collapsed;
				}
			}
		}

		/// <summary>
		/// Raises the MouseDoubleClick event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);

			if (allowCollapse)
			{
				Rectangle titleRect = new Rectangle(0, 0, Width, TitlebarHeight);

				if (titleRect.Contains(e.Location))
				{
					// Double-clicks on the collapse box are excluded, because its own clicks
					// already toggle Collapsed through OnMouseUp.
					if (!CollapseBox.Contains(e.Location))
					{
						Collapsed = !Collapsed;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the mouse is hovering over the CollapseBox rectangle.
		/// </summary>
		private bool Hover
		{
			get { return hover; }
			set
			{
				if (hover != value)
				{
					hover = value;
					// Refresh repaints synchronously, so the hover look appears at once during
					// mouse moves.
					SetCursor();
					Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the mouse is pressed over the CollapseBox rectangle.
		/// </summary>
		private bool Pressed
		{
			get { return pressed; }
			set
			{
				// There is no equality check here: every assignment repaints.
				pressed = value;
				Refresh();
			}
		}

		/// <summary>
		/// Sets the cursor, depending on the value of Hover.
		/// </summary>
		private void SetCursor()
		{
			if (hover)
			{
				Cursor = Cursors.Hand;
			}
			else
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="e">A PaintEventArgs that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// The base rectangle is used because the overridden DisplayRectangle already excludes
			// the title bar and borders.
			Rectangle rect = base.DisplayRectangle;
			rect.Height = TitlebarHeight;

			// The title bar is always painted, even when collapsed.
			OnPaintTitlebar(new PaintTitlebarEventArgs(e.Graphics, e.ClipRectangle, rect, Text, collapsed));

			if (allowCollapse)
			{
				OnPaintCollapseButton(new PaintCollapseButtonEventArgs(e.Graphics, e.ClipRectangle,
					CollapseBox, collapsed, hover, pressed));
			}

			// When collapsed, the body is skipped, because the control is then only as tall as the
			// title bar.
			if (!allowCollapse || !collapsed)
			{
				rect.Offset(0, TitlebarHeight);
				rect.Height = base.DisplayRectangle.Height - TitlebarHeight;
				OnPaintBackground(new PaintBackgroundEventArgs(e.Graphics, e.ClipRectangle, rect));
			}
		}

		/// <summary>
		/// Raises the PaintTitlebar event.
		/// </summary>
		/// <param name="e">A PaintTitlebarEventArgs that contains the event data.</param>
		protected virtual void OnPaintTitlebar(PaintTitlebarEventArgs e)
		{
			// Handlers run first, and the default painting below is then drawn over whatever they
			// painted.
			if (PaintTitlebar != null)
			{
				PaintTitlebar(this, e);
			}
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

			Rectangle rect = e.Bounds;
			Brush backBrush = null;
			RectangleCorners roundedCorners = RectangleCorners.None;
			switch (renderingMode)
			{
				case ToolBoxRenderingMode.Styled:
				case ToolBoxRenderingMode.StyledBox:
					if (collapsed)
					{
						roundedCorners = RectangleCorners.All;
					}
					else
					{
						// The title bar is rounded on all corners when it stands alone
						// (collapsed), and only on top when the body is joined below it.
						roundedCorners = RectangleCorners.Top;
					}

					// This shrinks the shape by 1px so the outline's right and bottom pixels fall
					// inside the bounds.
					rect.Height -= 1;
					rect.Width -= 1;

					backBrush = CreateGradientBrush(rect, titlebarBackColor, titlebarGradientColor);
					break;
				case ToolBoxRenderingMode.Gradient:
					backBrush = CreateGradientBrush(rect, titlebarBackColor, titlebarGradientColor);
					break;
				case ToolBoxRenderingMode.Simple:
					backBrush = new SolidBrush(titlebarBackColor);
					break;
			}

			Pen borderPen = new Pen(titlebarBorderColor);
			// Only the Gradient and Simple modes reach the square branch. The rounded styled
			// branch always draws the outline, regardless of TitlebarBorder.
			if (roundedCorners == RectangleCorners.None)
			{
				e.Graphics.FillRectangle(backBrush, rect);

				if (titlebarBorder)
				{
					// DrawRectangle covers Width+1 by Height+1 pixels, so the border is shrunk by
					// 1px to stay within the bar.
					rect.Height -= 1;
					rect.Width -= 1;
					e.Graphics.DrawRectangle(borderPen, rect);
				}
			}
			else
			{
				using (GraphicsPath path = RoundedRectangle.Create(rect, 3, roundedCorners))
				{
					e.Graphics.FillPath(backBrush, path);
					e.Graphics.DrawPath(borderPen, path);
				}
			}

			borderPen.Dispose();
			backBrush.Dispose();

			if (!string.IsNullOrEmpty(e.Text))
			{
				TextFormatFlags flags = TextFormatFlags.LeftAndRightPadding | TextFormatFlags.VerticalCenter;
				// The text uses the full e.Bounds, not the shrunk rectangle, so it is centred on
				// the whole title bar.
				TextRenderer.DrawText(e.Graphics, e.Text, Font, e.Bounds, titlebarForeColor, flags);
			}
		}

		/// <summary>
		/// Raises the PaintCollapseButton event.
		/// </summary>
		/// <param name="e">A PaintCollapseButtonEventArgs that contains the event data.</param>
		protected void OnPaintCollapseButton(PaintCollapseButtonEventArgs e)
		{
			// Handlers run before the default button painting, which then draws over it.
			if (PaintCollapseButton != null)
			{
				PaintCollapseButton(this, e);
			}

			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			Rectangle rect = e.Bounds;
			rect.Inflate(-1, -1);

			switch (renderingMode)
			{
				case ToolBoxRenderingMode.Styled:
					rect.Height -= 1;
					rect.Width -= 1;

					Color backColor = titlebarBackColor;
					// While pressed, the button is filled with the title bar gradient colour, to
					// set it apart from the hover fill.
					if (pressed)
					{
						backColor = titlebarGradientColor;
					}
					// In Styled mode the rounded button background is only drawn while hovered.
					// Otherwise only the chevrons show.
					if (hover)
					{
						using (GraphicsPath path = RoundedRectangle.Create(rect, 3))
						{
							using (SolidBrush brush = new SolidBrush(backColor))
							{
								e.Graphics.FillPath(brush, path);
							}
							using (Pen borderPen = new Pen(titlebarBorderColor))
							{
								e.Graphics.DrawPath(borderPen, path);
							}
						}
					}
					using (Pen arrowPen = new Pen(titlebarForeColor, 1.6f))
					{
						rect.Inflate(-3, -3);
						int centerY = rect.Top + rect.Height / 2;
						Point[] top;
						Point[] bottom;
						// When collapsed, two stacked chevrons point down. When expanded, they
						// point up.
						if (collapsed)
						{
							top = new Point[]
                                {
                                    new Point(rect.Left, rect.Top),
                                    new Point(rect.Left + rect.Width / 2, centerY),
                                    new Point(rect.Right, rect.Top)
                                };
							bottom = new Point[]
                                {
                                    new Point(rect.Left, centerY),
                                    new Point(rect.Left + rect.Width / 2, rect.Bottom),
                                    new Point(rect.Right, centerY)
                                };
						}
						else
						{
							top = new Point[]
                                {
                                    new Point(rect.Left, rect.Bottom),
                                    new Point(rect.Left + rect.Width / 2, centerY),
                                    new Point(rect.Right, rect.Bottom)
                                };
							bottom = new Point[]
                                {
                                    new Point(rect.Left, centerY),
                                    new Point(rect.Left + rect.Width / 2, rect.Top),
                                    new Point(rect.Right, centerY)
                                };
						}
						e.Graphics.DrawLines(arrowPen, top);
						e.Graphics.DrawLines(arrowPen, bottom);
					}
					break;
				default:
					// The other modes draw a themed push button where visual styles are on, and a
					// classic ControlPaint button otherwise. The classic button is inset by a
					// further 1px.
					if (Application.RenderWithVisualStyles)
					{
						VisualStyleRenderer renderer;
						if (pressed)
						{
							renderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Pressed);
						}
						else if (hover)
						{
							renderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Hot);
						}
						else
						{
							renderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Normal);
						}
						renderer.DrawBackground(e.Graphics, rect);
					}
					else
					{
						rect.Inflate(-1, -1);
						if (pressed)
						{
							ControlPaint.DrawButton(e.Graphics, rect, ButtonState.Pushed);
						}
						else if (hover)
						{
							ControlPaint.DrawButton(e.Graphics, rect, ButtonState.Normal);
						}
						else
						{
							ControlPaint.DrawButton(e.Graphics, rect, ButtonState.Flat);
						}
					}


					using (Pen borderPen = new Pen(SystemColors.ControlText, 1.25f))
					{
						rect.Inflate(-4, -4);
						rect.Height -= 1;
						rect.Width -= 1;

						// The glyph is a plus when collapsed (a vertical stroke is added) and a
						// minus when expanded.
						if (collapsed)
						{
							int centerX = rect.Left + rect.Width / 2;
							e.Graphics.DrawLine(borderPen,
								centerX, rect.Top, centerX, rect.Bottom);
						}
						int centerY = rect.Top + rect.Height / 2;
						e.Graphics.DrawLine(borderPen,
							rect.Left, centerY, rect.Right, centerY);
					}
					break;
			}
		}

		/// <summary>
		/// Raises the PaintBackground event.
		/// </summary>
		/// <param name="e">A PaintBackgroundEventArgs that contains the event data.</param>
		protected virtual void OnPaintBackground(PaintBackgroundEventArgs e)
		{
			// Handlers run before the default body painting, which then draws over it.
			if (PaintBackground != null)
			{
				PaintBackground(this, e);
			}


			Rectangle rect = e.Bounds;
			switch (renderingMode)
			{
				case ToolBoxRenderingMode.Styled:
					// Styled mode fills the body with the content gradient and outlines it in
					// GradientColor, rounded at the bottom to meet the top-rounded title bar.
					rect.Width -= 1;
					rect.Height -= 1;
					using (GraphicsPath path = RoundedRectangle.Create(rect, 2, RectangleCorners.Bottom))
					{
						using (Brush backBrush = CreateGradientBrush(rect, contentBackColor, gradientColor))
						{
							e.Graphics.FillPath(backBrush, path);
						}
						using (Pen borderPen = new Pen(gradientColor))
						{
							e.Graphics.DrawPath(borderPen, path);
						}
					}
					break;
				case ToolBoxRenderingMode.StyledBox:
					// StyledBox fills the body with the control's own BackColor and outlines it in
					// the title bar border colour.
					rect.Width -= 1;
					rect.Height -= 1;
					using (GraphicsPath path = RoundedRectangle.Create(rect, 3, RectangleCorners.Bottom))
					{
						using (Brush backBrush = new SolidBrush(this.BackColor))
						{
							e.Graphics.FillPath(backBrush, path);
						}
						using (Pen borderPen = new Pen(titlebarBorderColor))
						{
							e.Graphics.DrawPath(borderPen, path);
						}
					}
					break;
				default:
					// The 1px shift matches the body offset in DisplayRectangle. With
					// BorderStyle.None nothing is drawn, and the parent-painted background shows
					// through.
					rect.Height -= 1;
					rect.Offset(0, 1);
					switch (borderStyle)
					{
						case BorderStyle.FixedSingle:
							ControlPaint.DrawBorder(e.Graphics, rect, titlebarBorderColor, ButtonBorderStyle.Solid);
							break;
						case BorderStyle.Fixed3D:
							ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.Sunken);
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Creates a styled gradient rectangle of the specified colors.
		/// </summary>
		/// <param name="bounds">A Rectangle representing the size and position of the gradient.</param>
		/// <param name="color1">The starting color of the gradient.</param>
		/// <param name="color2">The ending color of the gradient.</param>
		/// <returns>A LinearGradientBrush using the specified colors on the specified bounds.</returns>
		private LinearGradientBrush CreateGradientBrush(Rectangle bounds, Color color1, Color color2)
		{
			// The gradient runs from the top-left corner to the right edge (horizontal), the
			// bottom edge (vertical) or the bottom-right corner (diagonal).
			Point offset = Point.Empty;
			switch (gradientMode)
			{
				case ToolBoxGradientMode.Diagonal:
					offset = new Point(bounds.Right, bounds.Bottom);
					break;
				case ToolBoxGradientMode.Horizontal:
					offset = new Point(bounds.Right, bounds.Top);
					break;
				case ToolBoxGradientMode.Vertical:
					offset = new Point(bounds.Left, bounds.Bottom);
					break;
			}
			return new LinearGradientBrush(bounds.Location, offset, color1, color2);
		}

		/// <summary>
		/// Provides data for the PaintBackground event.
		/// </summary>
		public class PaintBackgroundEventArgs : PaintEventArgs
		{
			/// <summary>
			/// Bounds is the region the default painting fills, which is not necessarily the clip
			/// rectangle.
			/// </summary>
			private Rectangle bounds;

			/// <summary>
			/// Initializes a new instance of the PaintBackgroundEventArgs class.
			/// </summary>
			/// <param name="g">The Graphics to draw with.</param>
			/// <param name="clipRect">The Rectangle in which to clip the drawing.</param>
			/// <param name="bounds">The Rectangle to draw.</param>
			public PaintBackgroundEventArgs(Graphics g, Rectangle clipRect, Rectangle bounds)
				: base(g, clipRect)
			{
				this.bounds = bounds;
			}

			/// <summary>
			/// Gets the Rectangle drawn in the calculations.
			/// </summary>
			public Rectangle Bounds
			{
				get { return bounds; }
			}
		}

		/// <summary>
		/// Provides data for the PaintTitlebar event.
		/// </summary>
		public class PaintTitlebarEventArgs : PaintBackgroundEventArgs
		{
			private string text;
			private bool collapsed;

			/// <summary>
			/// Initializes a new instance of the PaintTitlebarEventArgs class.
			/// </summary>
			/// <param name="g">The Graphics to draw with.</param>
			/// <param name="clipRect">The Rectangle in which to clip the drawing.</param>
			/// <param name="bounds">The Rectangle to draw.</param>
			/// <param name="text">The text to display in the titlebar.</param>
			/// <param name="collapsed">Indicates whether the containing panel is collapsed.</param>
			public PaintTitlebarEventArgs(Graphics g, Rectangle clipRect, Rectangle bounds,
				string text, bool collapsed)
				: base(g, clipRect, bounds)
			{
				this.text = text;
				this.collapsed = collapsed;
			}

			/// <summary>
			/// Gets the title text of the titlebar.
			/// </summary>
			public string Text
			{
				get { return text; }
			}

			/// <summary>
			/// Gets a bool indicating whether the drawn panel is collapsed.
			/// </summary>
			public bool Collapsed
			{
				get { return collapsed; }
			}
		}

		/// <summary>
		/// Provides data for the PaintCollapseButton event.
		/// </summary>
		public class PaintCollapseButtonEventArgs : PaintBackgroundEventArgs
		{
			private bool collapsed;
			private bool hover;
			private bool pressed;

			/// <summary>
			/// Initializes a new instance of the PaintCollapseButtonEventArgs class.
			/// </summary>
			/// <param name="g">The Graphics to draw with.</param>
			/// <param name="clipRect">The Rectangle in which to clip the drawing.</param>
			/// <param name="bounds">The Rectangle to draw.</param>
			/// <param name="collapsed">Indicates whether the containing panel is collapsed.</param>
			/// <param name="hover">Indicates whether the mouse is currently over the button.</param>
			/// <param name="pressed">Indicates whether the button is currently being clicked.</param>
			public PaintCollapseButtonEventArgs(Graphics g, Rectangle clipRect, Rectangle bounds,
				bool collapsed, bool hover, bool pressed)
				: base(g, clipRect, bounds)
			{
				this.collapsed = collapsed;
				this.hover = hover;
				this.pressed = pressed;
			}

			/// <summary>
			/// Gets a bool indicating whether the drawn panel is collapsed.
			/// </summary>
			public bool Collapsed
			{
				get { return collapsed; }
			}

			/// <summary>
			/// Gets a bool indicating whether the mouse pointer is currently hovering over the button.
			/// </summary>
			public bool Hover
			{
				get { return hover; }
			}

			/// <summary>
			/// Gets a bool indicating whether the button is currently being clicked.
			/// </summary>
			public bool Pressed
			{
				get { return pressed; }
			}
		}

		/// <summary>
		/// Handler for PaintBackground event.
		/// </summary>
		public delegate void PaintBackgroundEventHandler(object sender, PaintBackgroundEventArgs e);

		/// <summary>
		/// Handler for PaintCollapseButton event.
		/// </summary>
		public delegate void PaintCollapseButtonEventHandler(object sender,
			PaintCollapseButtonEventArgs e);

		/// <summary>
		/// Handler for PaintTitlebar event.
		/// </summary>
		public delegate void PaintTitlebarEventHandler(object sender, PaintTitlebarEventArgs e);
	}
}

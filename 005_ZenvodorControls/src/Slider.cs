#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;

using Zenvodor.Utilities;
using Zenvodor.Controls.Design;

#endregion // Using Directives

namespace Zenvodor.Controls
{
	/// <summary>
	/// Provides an advanced trackbar control
	/// </summary>
	[
		ToolboxBitmap(typeof(Slider), "Resources.Slider.bmp"),
		DefaultEvent("ValueChanged"),
		Description("Slider represents an advanced trackbar."),
		Designer(typeof(SliderDesigner), typeof(IDesigner)),
		DefaultProperty("Value")
	]
	public class Slider : System.Windows.Forms.Control
	{
		#region Enumerations

		private enum MouseHoverElements { None, MinButton, MaxButton, Tracker }

		#endregion // Enumerations

		#region Private Fields

		private Decimal value = 0;
		private Decimal minimum = 0;
		private Decimal maximum = 100;
		private Decimal step = 1;
		private Decimal pageStep = 10;
		private Decimal tickFrequency = 5;
		private Orientation orientation = System.Windows.Forms.Orientation.Horizontal;
		private int decimalPlaces;
		private int spacing = 4;
		private bool autoSize = true;
		private LabelPosition labelPosition = Zenvodor.Controls.LabelPosition.SliderBeforeLabel;
		private bool showButtons = true;

		private Rectangle labelRect = Rectangle.Empty;
		private Rectangle focusRect = Rectangle.Empty;

		private SliderTracker tracker = new SliderTracker();
		private SliderButton minButton = new SliderButton();
		private SliderButton maxButton = new SliderButton();

		private bool leftButtonDown = false;
		private MouseHoverElements mouseHoverElement = MouseHoverElements.None;
		private float mouseStartPos = -1;

		#endregion // Private Fields

		#region Constructors
		public Slider()
		{
			// SupprotsTransparentBackColor added to allow
			// the white space inside the bounds to be
			// transparent instead of the grey default color.
			SetStyle(ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
		}
		#endregion // Constructors

		#region Public Properties

		//********************************************************************
		[
		Category("Behavior"),
		Description("The value for the position of the slider"),
		DefaultValue(typeof(Int32), "0")
		]
		public Decimal Value
		{
			get { return this.value; }
			set
			{
				// The setter clamps the value to the range and raises ValueChanged only when the
				// requested value differs from the stored one. A request that clamps back to the
				// current value still raises the event.
				if (this.value != value)
				{
					if (value < this.minimum)
						this.value = this.minimum;
					else if (value > maximum)
						this.value = maximum;
					else
						this.value = value;

					OnValueChanged();	// fire value changed event
					ResizeTrackerButton();
					Invalidate();		// repaint control
				}
			}
		}

		[
		DefaultValue(typeof(Int32), "0"),
		Category("Appearance"),
		Description("The number of decimal places used on the value label")
		]
		public int DecimalPlaces
		{
			get { return decimalPlaces; }
			set
			{
				if (decimalPlaces != value)
				{
					decimalPlaces = value;
					ResizeContent();
					Invalidate();
				}
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(Int32), "0"),
		Category("Behavior"),
		Description("The minimum value for the position of the slider")
		]
		public Decimal Minimum
		{
			get { return minimum; }
			set
			{
				if (minimum != value)
				{
					// Raising the minimum drags the maximum and the value up with it, so minimum
					// <= value <= maximum always holds. The value is changed without raising
					// ValueChanged.
					minimum = value;

					if (minimum > maximum)
						maximum = minimum;
					if (minimum > this.value)
						this.value = minimum;

					ResizeContent();
					Invalidate();		// repaint control
				}
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(Int32), "100"),
		Category("Behavior"),
		Description("The maximum value for the position of the slider")
		]
		public Decimal Maximum
		{
			get { return maximum; }
			set
			{
				if (maximum != value)
				{
					// Lowering the maximum pulls the value and the minimum down, keeping minimum
					// <= value <= maximum. The label is re-measured because its width comes from
					// the maximum.
					maximum = value;

					if (maximum < this.value)
						this.value = maximum;
					if (maximum < minimum)
						minimum = maximum;

					ResizeContent();
					Invalidate();		// repaint control
				}
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(Int32), "1"),
		Category("Behavior"),
		Description("The number of positions the slider moves in response to keyboard input (arrow keys)")
		]
		public Decimal Step
		{
			get { return step; }
			set
			{
				if (step != value)
				{
					step = value;
					// Step values below 1 are raised to 1, so arrow keys always move by at least
					// one whole unit.
					if (step < 1)
						step = 1;

					Invalidate();		// repaint control
				}
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(Int32), "10"),
		Category("Behavior"),
		Description("The number of positions the slider moves in response to mouse clicks or the PAGE UP and PAGE DOWN keys")
		]
		public Decimal PageStep
		{
			get { return pageStep; }
			set
			{
				if (pageStep != value)
				{
					pageStep = value;
					// PageStep values below 1 are raised to 1.
					if (pageStep < 1)
						pageStep = 1;

					Invalidate();		// repaint control
				}
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(Int32), "5"),
		Category("Appearance"),
		Description("The frequency at which to place ticks by the slider.")
		]
		public Decimal TickFrequency
		{
			get { return tickFrequency; }
			set
			{
				if (tickFrequency != value)
				{
					tickFrequency = value;

					Invalidate();		// repaint control
				}
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(Orientation), "Horizontal"),
		Category("Appearance"),
		Description("The orientation of the control")
		]
		public Orientation Orientation
		{
			get { return orientation; }
			set
			{
				if (orientation != value)
				{
					orientation = value;

					// Swapping the width and height keeps the long side along the new orientation
					// before autosizing fixes the short side.
					if (orientation == Orientation.Horizontal)
					{
						if (Width < Height)
						{
							int swap = Width;
							Width = Height;
							Height = swap;
						}
					}
					else
					{
						if (Width > Height)
						{
							int swap = Width;
							Width = Height;
							Height = swap;
						}
					}

					if (autoSize)
						Size = FitSize;

					ResizeContent();
					Invalidate();		// repaint control
				}
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(Int32), "4"),
		Category("Appearance"),
		Description("The amount of space between elements in the slider")
		]
		public int Spacing
		{
			get { return spacing; }
			set
			{
				if (spacing != value)
				{
					spacing = value;

					if (autoSize)
						Size = FitSize;

					ResizeContent();
					Invalidate();		// repaint control
				}
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(bool), "true"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Browsable(true)
		]
		public override bool AutoSize
		{
			get { return autoSize; }
			set
			{
				if (autoSize != value)
				{
					autoSize = value;
					if (autoSize)
						Size = FitSize;
				}
			}
		}

		//********************************************************************
		public new Size Size
		{
			get
			{
				 return base.Size; 
			}
			set
			{
				// Only the long dimension is taken from the caller. The short dimension is always
				// forced to FitSize, whatever value is passed.
				if (orientation == Orientation.Horizontal)
				{
					Width = value.Width;
					Height = FitSize.Height;
				}
				else
				{
					Width = FitSize.Width;
					Height = value.Height;
				}
			}
		}

		//********************************************************************
		private Size FitSize
		{
			get
			{
				Size fitSize;
				Size labelSize;

				// Measure the label so that it fits inside the control
				if (labelPosition == LabelPosition.Disabled)
					labelSize = Size.Empty;
				else
				{
					// The label is sized from the maximum, formatted with the current decimal
					// places, plus 4 pixels of padding. This matches the 2-pixel inflate on each
					// side in ResizeContent.
					labelSize = MeasureDecimal(maximum, TextFormatFlags.Default);
					labelSize.Width += 4;
					labelSize.Height += 4;
				}

				if (orientation == Orientation.Horizontal)
				{
					fitSize = new Size(ClientRectangle.Width, SliderButton.Height);
					if (fitSize.Height < labelSize.Height)
						fitSize.Height = labelSize.Height;
				}
				else
				{
					fitSize = new Size(SliderButton.Height, ClientRectangle.Height);
					if (fitSize.Width < labelSize.Width)
						fitSize.Width = labelSize.Width;
				}

				return fitSize;
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(LabelPosition), "SliderBeforeLabel"),
		Category("Appearance"),
		Description("Determins where the label displaying the value will be positioned")
		]
		public LabelPosition LabelPosition
		{
			get { return labelPosition; }
			set
			{
				if (labelPosition != value)
				{
					labelPosition = value;
					if (autoSize)
						Size = FitSize;

					ResizeContent();
					Invalidate();		// repaint control
				}
			}
		}

		//********************************************************************
		[
		DefaultValue(typeof(bool), "true"),
		Category("Appearance"),
		Description("Determins whether or not the minimum/maximum buttons are shown.")
		]
		public bool ShowButtons
		{
			get { return showButtons; }
			set
			{
				if (showButtons != value)
				{
					showButtons = value;
					ResizeContent();
					Invalidate();		// repaint control
				}
			}
		}

		//********************************************************************
		public int TextBaseline
		{
			get
			{
				// The text baseline is estimated as 3 pixels above the bottom of the label box.
				return labelRect.Bottom - 3;
			}
		}

		//********************************************************************
		private MouseHoverElements MouseHoverElement
		{
			set
			{
				// If the left button is down and
				// the slider tracker is being dragged,
				// we don't need to do anything. 
				if (leftButtonDown)
					return;

				// We only want to reset the button display
				// if we're moving over a different element
				if (mouseHoverElement != value)
				{
					mouseHoverElement = value;
					Invalidate();
				}
			}
			get { return mouseHoverElement; }
		}
		#endregion // Public Properties

		#region Events

		private EventHandler evValueChanged;
		private EventHandler evScroll;

		//********************************************************************
		/// <summary>Called whenever the Value property changes</summary>
		public event EventHandler ValueChanged
		{
			add { evValueChanged += value; }
			remove { evValueChanged -= value; }
		}

		//********************************************************************
		/// <summary>Called whenever the value is changed by the user</summary>
		public event EventHandler Scroll
		{
			add { evScroll += value; }
			remove { evScroll -= value; }
		}

		#endregion // Events

		#region Public Methods

		//********************************************************************
		/// <summary>Fires the ValueChanged event.</summary>
		public virtual void OnValueChanged()
		{
			if (evValueChanged != null) evValueChanged(this, EventArgs.Empty);
		}

		//********************************************************************
		/// <summary>Fires the Scroll event.</summary>
		public virtual void OnScroll()
		{
			if (evScroll != null) evScroll(this, EventArgs.Empty);
		}

		//********************************************************************
		/// <summary>Adds the passed value to the current value</summary>
		public void Increment(Decimal value)
		{
			// The result is capped at the maximum. ValueChanged is raised even when the value was
			// already at the limit and did not change.
			if (this.value < maximum)
			{
				this.value += value;
				if (this.value > maximum)
					this.value = maximum;
			}
			else
			{
				this.value = maximum;
			}

			OnValueChanged();	// fire value changed event
			ResizeTrackerButton();
			Invalidate();		// repaint control

		}

		//********************************************************************
		/// <summary>Subtracts the passed value from the current value</summary>
		public void Decrement(Decimal value)
		{
			// The result is floored at the minimum. ValueChanged is raised even when nothing
			// changed.
			if (this.value > minimum)
			{
				this.value -= value;
				if (this.value < minimum)
					this.value = minimum;
			}
			else
			{
				this.value = minimum;
			}

			OnValueChanged();	// fire value changed event
			ResizeTrackerButton();
			Invalidate();		// repaint control

		}

		//********************************************************************
		/// <summary>Sets the range of the control</summary>
		public void SetRange(Decimal minimum, Decimal maximum)
		{
			// Fields are assigned directly, so no ValueChanged is raised. Each bound clamps the
			// value before the next one is applied, and the final check keeps minimum <= maximum.
			this.minimum = minimum;
			if (this.minimum > value)
				value = this.minimum;

			this.maximum = maximum;
			if (this.maximum < value)
				value = this.maximum;

			if (this.maximum < this.minimum)
				this.minimum = this.maximum;

			ResizeContent();
			Invalidate();
		}

		#endregion // Public Methods

		#region Control Methods

		//********************************************************************
		/// <summary>
		/// Called when the control loses focus
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus (e);
		}

		//********************************************************************
		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus (e);
		}

		//********************************************************************
		protected override void OnMouseLeave(EventArgs e)
		{
			MouseHoverElement = MouseHoverElements.None;
			Invalidate();
			base.OnMouseLeave (e);
		}

		//********************************************************************
		protected override void OnClick(EventArgs e)
		{
			this.Focus();
			this.Invalidate();
			base.OnClick (e);
		}

		//********************************************************************
		/// <summary>
		/// Called when the user presses the arrow keys
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Key messages other than key-down are reported as handled without being passed to the
			// base class.
			bool handled	= true;
			Decimal oldValue	= value;

			// If the key is being pressed down
			if ((msg.Msg == NativeMethods.WM_KEYDOWN ||
				msg.Msg == NativeMethods.WM_SYSKEYDOWN))
			{
				switch (keyData)
				{
					case Keys.Left:
					case Keys.Down:
						Decrement(step);
						break;
					case Keys.Up:
					case Keys.Right:
						Increment(step);
						break;
					case Keys.PageDown:
						Decrement(pageStep);
						break;
					case Keys.PageUp:
						Increment(pageStep);
						break;
					case Keys.Home:
						Value = minimum;
						break;
					case Keys.End:
						Value = maximum;
						break;
					default:
						handled = base.ProcessCmdKey(ref msg, keyData);
						break;
				}
			}

			if (oldValue != value)
				OnScroll();
			return handled;
		}

		//********************************************************************
		/// <summary>
		/// Called when the mouse wheel is moved
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel (e);

			Decimal oldValue = value;

			// Increment
			if (e.Delta > 0)
				Increment(step * 3);
			else
				Decrement(step * 3);

			if (oldValue != value)
				OnScroll();
		}

		//********************************************************************
		/// <summary>
		/// Called when the user depresses a mouse button
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			if (showButtons &&
				minButton.Enabled &&
				minButton.Rectangle.Contains(e.Location))
			{
				MouseHoverElement = MouseHoverElements.MinButton;

				// If the left button has already been marked down,
				// don't do anything -- user was probably holding
				// down the left mouse button and pressed the right
				// one before releasing the left mouse button.
				if (leftButtonDown)
					return;

				leftButtonDown = true;
				Capture = true;
			}
			else if (showButtons &&
					 maxButton.Enabled &&
					 maxButton.Rectangle.Contains(e.Location))
			{
				MouseHoverElement = MouseHoverElements.MaxButton;

				// If the left button has already been marked down,
				// don't do anything -- user was probably holding
				// down the left mouse button and pressed the right
				// one before releasing the left mouse button.
				if (leftButtonDown)
					return;

				leftButtonDown = true;
				Capture = true;
			}
			else if (tracker.Button.Contains(e.Location))
			{
				MouseHoverElement = MouseHoverElements.Tracker;

				// If the left button has already been marked down,
				// don't do anything -- user was probably holding
				// down the left mouse button and pressed the right
				// one before releasing the left mouse button.
				if (leftButtonDown)
					return;

				leftButtonDown = true;
				Capture = true;

				// Get the locations of the down click relative the mouse
				PointF mousePoint = new PointF(e.X, e.Y);

				// Saved for use when moving the thumb.
				// Used to determine where in the thumb
				// the user clicked down, so that the
				// point where it was clicked can be
				// the "anchor" during movement.
				switch (orientation)
				{
					case Orientation.Horizontal:
						// The offset of the pointer inside the thumb is kept, shifted by the
						// track's left edge, so that dragging keeps the grabbed point under the
						// pointer instead of jumping the thumb.
						mouseStartPos = mousePoint.X - tracker.Button.X + tracker.Bounds.Left;
						break;
					case Orientation.Vertical:
						mouseStartPos = mousePoint.Y - tracker.Button.Y + tracker.Bounds.Top;
						break;
				}
			}
			else if (tracker.Bounds.Contains(e.Location))
			{
				// Determine where the mouse is within the drag area.
				PointF				mousePoint	= new PointF(e.X - tracker.Bounds.X, e.Y - tracker.Bounds.Y);

				MouseHoverElement	= MouseHoverElements.None;

				Decimal				newValue	= 0;
				// Determine which way we're dragging the tracker
				// so that we can ensure the tracker snaps to the
				// far end.
				switch (orientation)
				{
					case Orientation.Horizontal:
						// A click within half a thumb width of either end snaps to that end of the
						// range. This keeps the fractional scaling from leaving the value just
						// short of the limit.
						if (mousePoint.X + SliderTracker.Width / 2 >= tracker.Bounds.Width)
							newValue = maximum-minimum;
						else if (mousePoint.X - SliderTracker.Width / 2 <= 0)
							newValue = 0;
						else
							newValue = (Decimal)(mousePoint.X - SliderTracker.Width / 2) *
								(maximum - minimum) / (tracker.Bounds.Width - SliderTracker.Width);
						break;

					case Orientation.Vertical:
						// In vertical orientation the top of the track is the maximum, so the two
						// end cases are swapped compared with horizontal.
						if (mousePoint.Y + SliderTracker.Width / 2 >= tracker.Bounds.Height)
							newValue = 0;
						else if (mousePoint.Y - SliderTracker.Width / 2 <= 0)
							newValue = maximum-minimum;
						else
							newValue = (maximum - minimum) - ((Decimal)(mousePoint.Y - SliderTracker.Width / 2) *
								(maximum - minimum) / (tracker.Bounds.Height - SliderTracker.Width));
						break;
				}

				Decimal oldValue = this.value;

				// The field is written directly here, bypassing the Value setter's clamping and
				// its equality check. The clicked value therefore depends on the end cases above
				// to stay within the range.
				this.value = minimum + newValue;

				if (oldValue != this.value)
				{
					OnScroll();
					OnValueChanged();	// fire value changed event
					ResizeTrackerButton();
				}
			}
			Invalidate();
		}

		//********************************************************************
		/// <summary>
		/// Called when the user releases a mouse button
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// Releasing any mouse button ends the press and the capture.
			leftButtonDown = false;
			Capture = false;

			Decimal oldValue = value;

			// A min or max button fires only if the press began on it and the release is still
			// inside it. Dragging off the button cancels the action.
			if (showButtons &&
				minButton.Enabled &&
				MouseHoverElement == MouseHoverElements.MinButton &&
				minButton.Rectangle.Contains(e.Location))
			{
				Value = minimum;
			}
			else if (showButtons &&
						maxButton.Enabled &&
						MouseHoverElement == MouseHoverElements.MaxButton &&
						maxButton.Rectangle.Contains(e.Location))
			{
				Value = maximum;
			}

			if (oldValue != value)
				OnScroll();
		}

		//********************************************************************
		/// <summary>
		/// Called when the mouse is moved 
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			// Get the location of the mouse
			PointF mousePoint = new PointF(e.X, e.Y);

			// Determine if the mouse is on top of an element
			if (showButtons &&
				minButton.Enabled &&
				minButton.Rectangle.Contains(e.Location))
			{
				// We are moving over the down button
				MouseHoverElement = MouseHoverElements.MinButton;
			}
			else if (showButtons &&
						maxButton.Enabled &&
						maxButton.Rectangle.Contains(e.Location))
			{
				// We are moving over the up button
				MouseHoverElement = MouseHoverElements.MaxButton;
			}
			else if (tracker.Bounds.Contains(e.Location))
			{
				// We are moving over the tracker
				// If the left button is down and the slider thumb is currently in dragging mode...

				if (leftButtonDown && MouseHoverElement == MouseHoverElements.Tracker)
				{
					// Determine how far out we should be based on where the mouse is
					Decimal newValue = 0;

					// Any exception raised while computing the value is discarded. newValue then
					// keeps its last assignment, or 0, and the finally block still applies it.
					try
					{
						switch (orientation)
						{
							case Orientation.Horizontal:
								// The same anchored mapping as a click, except that mouseStartPos
								// replaces the half-thumb offset. Once the thumb would pass the
								// track's far edge, the value snaps to the end of the range.
								if (mousePoint.X + SliderTracker.Width - mouseStartPos >= tracker.Bounds.Width)
									newValue = maximum-minimum;
								else if (mousePoint.X - mouseStartPos <= 0)
									newValue = 0;
								else
									newValue = (Decimal) (mousePoint.X - mouseStartPos) *
										(maximum - minimum) / (tracker.Bounds.Width - SliderTracker.Width);
								break;
							case Orientation.Vertical:
								if (mousePoint.Y + SliderTracker.Width - mouseStartPos >= tracker.Bounds.Height)
									newValue = 0;
								else if (mousePoint.Y - mouseStartPos <= 0)
									newValue = maximum - minimum;
								else
									newValue = (maximum - minimum) - ((Decimal)(mousePoint.Y - mouseStartPos) *
										(maximum - minimum) / (tracker.Bounds.Height - SliderTracker.Width));
								break;
						}
					}
					catch (Exception)
					{
					}
					finally
					{
						Decimal oldValue = value;

						// Like a click, the drag writes the field directly, so Scroll and
						// ValueChanged fire only when the computed value actually differs.
						value = minimum + newValue;

						if (oldValue != value)
						{
							OnScroll();
							OnValueChanged();	// fire value changed event
							ResizeTrackerButton();
						}
					}
				}
				else
					MouseHoverElement = MouseHoverElements.Tracker;
			}
			Invalidate();
		}

		//********************************************************************
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			ResizeContent();
			Invalidate();
		}

		//********************************************************************
		private Size MeasureDecimal(Decimal value, TextFormatFlags tff)
		{
			Size size = Size.Empty;

			using (Graphics g = CreateGraphics())
			{
				size = TextRenderer.MeasureText(
					g, value.ToString("N" + decimalPlaces.ToString()), Font,
					ClientSize, tff);
			}
			return size;
		}

		#endregion // Control Methods

		#region Private Methods

		// Called when the control is resized or relocated
		// to update where elements should be displayed.
		//********************************************************************
		private void ResizeContent()
		{

			TextFormatFlags tff;
			int labelSpace = 0;

			if (orientation == System.Windows.Forms.Orientation.Horizontal)
			{
				// Setup min position
				if (showButtons)
				{
					minButton.Rectangle = new Rectangle(
						0, (ClientSize.Height - SliderButton.Height) / 2,
						SliderButton.Width, SliderButton.Height);
					minButton.Arrow = System.Windows.Forms.ArrowDirection.Left;

					// Setup max button
					maxButton.Rectangle = new Rectangle(ClientSize.Width - SliderButton.Width,
						(ClientSize.Height - SliderButton.Height) / 2,
						SliderButton.Width, SliderButton.Height);
					maxButton.Arrow = System.Windows.Forms.ArrowDirection.Right;
				}

				// Setup the label above the up button and below the down button
				if (labelPosition != LabelPosition.Disabled)
				{
					tff = TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
					// The label rectangle is measured for the widest expected text, which is the
					// maximum. It is then padded by 2 pixels on each side for the sunken border.
					labelRect = new Rectangle(ClientRectangle.Location, MeasureDecimal(maximum, tff));

					labelRect.Inflate(2, 2);

					if (labelPosition == LabelPosition.SliderBeforeLabel)
						labelRect.X = ClientSize.Width - labelRect.Width;
					else
						labelRect.X = 0;

					labelRect.Y = (ClientSize.Height - labelRect.Height) / 2;

					// labelSpace reserves the label width plus spacing. This space is later
					// subtracted from the track, or used to shift the button on the label's side.
					labelSpace = labelRect.Width + spacing;

					if (showButtons)
					{
						if (labelPosition == LabelPosition.LabelBeforeSlider)
							minButton.Offset(labelSpace, 0);
						else if (labelPosition == LabelPosition.SliderBeforeLabel)
							maxButton.Offset(-labelSpace, 0);
					}
				}

				// Setup tracker area - Must be done after both the min and max buttons are set
				if (showButtons)
				{
					tracker.Bounds = new Rectangle(minButton.Rectangle.Right + spacing,
						(ClientSize.Height - SliderTracker.Height) / 2,
						maxButton.Rectangle.Left - minButton.Rectangle.Right - spacing * 2,
						SliderTracker.Height);
				}
				else
				{
					Rectangle trackerRect = new Rectangle(0,
						(ClientSize.Height - SliderTracker.Height) / 2,
						ClientSize.Width,
						SliderTracker.Height);

					if (labelPosition == LabelPosition.LabelBeforeSlider)
					{
						trackerRect.X += labelSpace;
						trackerRect.Width -= labelSpace;
					}
					else if (labelPosition == LabelPosition.SliderBeforeLabel)
						trackerRect.Width -= labelSpace;

					tracker.Bounds = trackerRect;
				}

				 // Position the tick marks
				tracker.Ticks = new Rectangle(tracker.Bounds.Left + (SliderTracker.Width / 2),
					tracker.Bounds.Top + tracker.Bounds.Height - 5, tracker.Bounds.Width - SliderTracker.Width, 3);

				// Position the tracker bar
				tracker.Bar = new Rectangle(tracker.Bounds.Left + (SliderTracker.Width / 2),
					tracker.Bounds.Top + (tracker.Bounds.Height / 2) - 4, tracker.Bounds.Width - SliderTracker.Width, 4);

				// Focus outline
				focusRect = tracker.Bounds;
				focusRect.X -= 2;
				focusRect.Width += 3;
			}
			else
			{
				// Setup min position
				if (showButtons)
				{
					minButton.Rectangle = new Rectangle(
						(ClientSize.Width - SliderButton.Height) / 2,
						ClientSize.Height - SliderButton.Width,
						SliderButton.Height, SliderButton.Width);
					minButton.Arrow = System.Windows.Forms.ArrowDirection.Down;

					// Setup max button
					maxButton.Rectangle = new Rectangle(
						(ClientSize.Width - SliderButton.Height) / 2, 0,
						SliderButton.Height, SliderButton.Width);
					maxButton.Arrow = System.Windows.Forms.ArrowDirection.Up;
				}

				// Setup the label above the up button and below the down button
				if (labelPosition != LabelPosition.Disabled)
				{
					tff = TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
					labelRect = new Rectangle(ClientRectangle.Location, MeasureDecimal(maximum, tff));

					labelRect.Inflate(2, 2);

					labelRect.X = (ClientSize.Width - labelRect.Width) / 2;

					if (labelPosition == LabelPosition.SliderBeforeLabel)
						labelRect.Y = ClientSize.Height - labelRect.Height;
					else
						labelRect.Y = 0;

					labelSpace = labelRect.Height + spacing ;

					if (showButtons)
					{
						if (labelPosition == LabelPosition.SliderBeforeLabel)
							minButton.Offset(0, -labelSpace);
						else if (labelPosition == LabelPosition.LabelBeforeSlider)
							maxButton.Offset(0, labelSpace);
					}
				}

				// Setup tracker area - Must be done after both the min and max buttons are set
				if (showButtons)
				{
					tracker.Bounds = new Rectangle(
						(ClientSize.Width - SliderTracker.Height) / 2 ,
						maxButton.Rectangle.Bottom + spacing ,
						SliderTracker.Height,
						minButton.Rectangle.Top - maxButton.Rectangle.Bottom - spacing * 2);
				}
				else
				{
					Rectangle trackerRect = new Rectangle(
						(ClientSize.Width - SliderTracker.Height) / 2, 0,
						SliderTracker.Height,
						ClientSize.Height);

					if (labelPosition == LabelPosition.LabelBeforeSlider)
					{
						trackerRect.Y += labelSpace;
						trackerRect.Height -= labelSpace;
					}
					else if (labelPosition == LabelPosition.SliderBeforeLabel)
						trackerRect.Height -= labelSpace;

					tracker.Bounds = trackerRect;
				}

				// Position the tick marks
				tracker.Ticks = new Rectangle(
					tracker.Bounds.Left + 1,
					tracker.Bounds.Top + (SliderTracker.Width / 2),
					3, tracker.Bounds.Height - SliderTracker.Width);

				// Position the tracker bar
				tracker.Bar = new Rectangle(
					tracker.Bounds.Left + 2 + tracker.Bounds.Width / 2,
					tracker.Bounds.Top + SliderTracker.Width / 2,
					4, tracker.Bounds.Height - SliderTracker.Width);

				// Focus outline
				focusRect = tracker.Bounds;
				focusRect.Y -= 2;
				focusRect.Height += 3;
			}

			// The thumb is repositioned last, because it depends on the track bounds computed
			// above.
			ResizeTrackerButton();
		}

		//********************************************************************
		private void ResizeTrackerButton()
		{
			// Position the tracker button
			double position;

			// Horizontal:
			// The overall position of the tracker button is based
			// on the offset of the Width of the tracker bar, converting
			// from the actual value of the slider to its equivalent
			// visual counterpart.
			if (orientation == System.Windows.Forms.Orientation.Horizontal)
			{
				// An equal minimum and maximum would divide by zero, so the thumb is pinned to the
				// start of the track instead.
				if (maximum == minimum)
					position = tracker.Bounds.Left;
				else
					position = Decimal.ToDouble((tracker.Bounds.Width - SliderTracker.Width) * (value - minimum) /
						(maximum - minimum) + tracker.Bounds.Left);

				tracker.Button = new Rectangle((int) position, tracker.Bounds.Top,
					SliderTracker.Width,
					SliderTracker.Height - 4);
			}
			else
			{
				// An equal minimum and maximum would divide by zero, so the thumb is placed at the
				// bottom end of the track.
				if (maximum == minimum)
					position = tracker.Bounds.Bottom - SliderTracker.Width;
				else
					position = Decimal.ToDouble((tracker.Bounds.Height - SliderTracker.Width) * (maximum - value) /
						(maximum - minimum) + tracker.Bounds.Top);

				tracker.Button = new Rectangle(
					tracker.Bounds.Left + (4) + (tracker.Bounds.Width - SliderTracker.Height) / 2,
					(int) position,
					SliderTracker.Height - 4,
					SliderTracker.Width);
			}
		}

		#endregion // Private Methods

		#region Drawing Methods

		//********************************************************************
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		//********************************************************************
		/// <summary>
		/// Renders the control.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			using (Brush brush = new SolidBrush(BackColor))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}

			if (Focused)
				ControlPaint.DrawFocusRectangle(e.Graphics, focusRect, SystemColors.ControlDark, BackColor);

            DrawValueText(e.Graphics);

			// Draw minimum button
			DrawButton(e.Graphics, minButton, Minimum, MouseHoverElements.MinButton);
			// Draw maximum button
			DrawButton(e.Graphics, maxButton, Maximum, MouseHoverElements.MaxButton);

			// Draw the tracker
			DrawTrackBar(e.Graphics);
		}

		//********************************************************************
		private void DrawValueText(Graphics g)
		{
			// Determine what rectangle to draw the label in and what the TextFormatFlags should be
			if (labelPosition == LabelPosition.Disabled)
				return;

			TextFormatFlags tff;
			if (orientation == System.Windows.Forms.Orientation.Horizontal)
				tff = TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
			else
				tff = TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;

			Rectangle rect = labelRect;

			// Draw a sunken rectangle to display the value in)
			SliderRenderer.DrawTextBox(g, rect);

			// We need to add padding to keep the text drawing from the edge
			rect.Inflate(-2, -2);

			Color color = ForeColor;
			if (!Enabled)
				color = SystemColors.GrayText;

			// Draw the slider value
			TextRenderer.DrawText(g, value.ToString("N" + decimalPlaces.ToString()),
					Font, rect, color, tff);
		}

		//********************************************************************
		private void DrawButton(Graphics g, SliderButton button, Decimal matchValue, MouseHoverElements element)
		{
			if (!showButtons)
				return;

			// If the button is not enabled or not at he proper value
			// gray the button.
			if (!Enabled || value == matchValue)
			{
				button.State = PushButtonState.Disabled;
			}
			else
			{
				// If the mouse is over this element
				// and the left button is down, display
				// the Pressed button style; otherwise
				// display mouse over style -- assuming
				// no other mouse button is pressed.
				if (mouseHoverElement == element)
				{
					if (leftButtonDown)
						button.State = PushButtonState.Pressed;
					else
						button.State = PushButtonState.Hot;
				}
				else
					button.State = PushButtonState.Normal;
			}

			SliderRenderer.DrawButton(g, button.Rectangle, ForeColor, button.State, button.Arrow);
		}

		//********************************************************************
		private void DrawTrackBar(Graphics g)
		{
			// The thumb is drawn disabled when the range is empty, because there is nowhere for it
			// to move.
			TrackBarThumbState state = TrackBarThumbState.Normal;

			// If the control is disabled or the
			// user has reduced the range with no
			// place to move the tracker, stop.
			if (!Enabled || maximum == minimum)
			{
				state = TrackBarThumbState.Disabled;
			}
			else
			{
				// If the mouse is over this element
				// and the left button is down, display
				// the Pressed button style; otherwise
				// display mouse over style -- assuming
				// no other mouse button is pressed.
				if (MouseHoverElement == MouseHoverElements.Tracker)
				{
					if (leftButtonDown)
						state = TrackBarThumbState.Pressed;
					else
						state = TrackBarThumbState.Hot;
				}
			}

			// Draw the tracker
			if (orientation == System.Windows.Forms.Orientation.Horizontal)
			{
				// The tick count is the range divided by TickFrequency and truncated, so a range
				// of 100 with a frequency of 5 gives 20. A TickFrequency of zero draws no ticks.
				SliderRenderer.DrawHorizontalTicks(g, tracker.Ticks,
					(tickFrequency == 0 ? 0 : (int) ((maximum - minimum) / tickFrequency)));
				SliderRenderer.DrawHorizontalTrack(g, tracker.Bar);
				SliderRenderer.DrawBottomPointingThumb(g, tracker.Button, state);
			}
			else
			{
				SliderRenderer.DrawVerticalTicks(g, tracker.Ticks, 
					tickFrequency == 0 ? 0 : (int) ((maximum - minimum) / tickFrequency));
				SliderRenderer.DrawVerticalTrack(g, tracker.Bar);
				SliderRenderer.DrawLeftPointingThumb(g, tracker.Button, state);
			}
		}

		//********************************************************************
		private void DebugBorder(Graphics g, Rectangle rect)
		{
			rect.Width -= 1;
			rect.Height -= 1;
			g.DrawRectangle(Pens.Red, rect);
		}

		#endregion // Drawing Methods

		#region Private Classes

		internal class SliderTracker
		{
			private Rectangle bounds = Rectangle.Empty;
			private Rectangle ticks = Rectangle.Empty;
			private Rectangle bar = Rectangle.Empty;
			private Rectangle button = Rectangle.Empty;

			/// <summary>
			/// Thumb size in pixels. Width is the thumb's extent along the track in both
			/// orientations.
			/// </summary>
			public static int Width { get { return 9; } }
			public static int Height { get { return 21; } }

			public Rectangle Bounds
			{
				get { return bounds; }
				set { bounds = value; }
			}

			public Rectangle Ticks
			{
				get { return ticks; }
				set { ticks = value; }
			}

			public Rectangle Bar
			{
				get { return bar; }
				set { bar = value; }
			}

			public Rectangle Button
			{
				get { return button; }
				set { button = value; }
			}
		}

		//********************************************************************
		internal class SliderButton
		{
			private Rectangle rectangle = Rectangle.Empty;
			private PushButtonState state = PushButtonState.Normal;
			private System.Windows.Forms.ArrowDirection arrow;

			/// <summary>
			/// Button size in pixels. In vertical orientation these two are swapped when building
			/// the rectangles.
			/// </summary>
			public static int Width { get { return 14; } }
			public static int Height { get { return 21;  } }

			public Rectangle Rectangle
			{
				get { return rectangle; }
				set { rectangle = value; }
			}

			public PushButtonState State
			{
				get { return state; }
				set { state = value; }
			}

			public System.Windows.Forms.ArrowDirection Arrow
			{
				get { return arrow; }
				set { arrow = value; }
			}

			public bool Enabled
			{
				// Enabled is derived from the last painted state, so it is only current after
				// DrawButton has run.
				get { return (state != PushButtonState.Disabled); }
			}

			public void Offset(int x, int y)
			{
				rectangle.Offset(x, y);
			}
		}
		#endregion // Private Classes
	}
}

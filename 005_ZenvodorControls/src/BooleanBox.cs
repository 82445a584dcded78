/*
 * A WinForms control that edits a single bool as two radio-style choices, each drawn with its own
 * label. Value holds the state and mirrors it into the Checked flags of the two nested
 * BooleanButton objects. DisplayFormat, TrueText and FalseText choose the label texts.
 * ResizeContent measures the labels and places both buttons from Padding, Spacing and ButtonAlign,
 * and the setters that change layout call it before Invalidate. Mouse handlers track hover and a
 * left press so that a release picks a button, keys set Value directly, and OnPaint draws the
 * focus rectangle and both buttons.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Zenvodor.Controls.Design;

namespace Zenvodor.Controls
{
	public enum BooleanDisplayFormat : int
	{
		/// <summary>
		/// Custom takes the labels from TrueText and FalseText; every other member maps to a fixed
		/// pair of words in the DisplayFormat setter.
		/// </summary>
		TrueFalse, YesNo, OnOff, EnableDisable, Custom
	}

	[DefaultProperty("DisplayFormat")]
	[DefaultEvent("ValueChanged")]
	[Designer(typeof(BooleanBoxDesigner))]
	[Description("Provides a simple control for editing a boolean value, as an alternative to a checkbox.")]
	public class BooleanBox : Control, INotifyPropertyChanged
	{
		#region Fields

		/// <summary>
		/// Starts true, which is why the constructor checks trueButton by hand: the Value setter
		/// does nothing when the value is unchanged.
		/// </summary>
		private bool value = true;
		private BooleanDisplayFormat displayFormat = BooleanDisplayFormat.TrueFalse;
		/// <summary>
		/// Both are empty by default, so switching to Custom before setting them gives blank
		/// labels.
		/// </summary>
		private string trueText = string.Empty;
		private string falseText = string.Empty;
		private HorizontalAlignment buttonAlign = HorizontalAlignment.Left;
		private int spacing = 4;
		private bool autoSize = true;
		/// <summary>
		/// Set by a left press over either button and cleared on the next mouse up; DrawButton also
		/// reads it to choose the Pressed look.
		/// </summary>
		private bool leftButtonDown = false;

		/// <summary>
		/// The initial texts match the TrueFalse default, because the DisplayFormat setter only
		/// runs on a change and never sets them at startup.
		/// </summary>
		private BooleanButton trueButton = new BooleanButton("True");
		private BooleanButton falseButton = new BooleanButton("False");
		private Rectangle focusRect = Rectangle.Empty;

		#endregion

		#region Constructors

		public BooleanBox()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer, true);

			trueButton.Checked = true;
		}

		#endregion

		#region Properties

		[DefaultValue(true)]
		[Description("The value of the BooleanBox")]
		[Category("Appearance")]
		public bool Value
		{
			get { return value; }
			set
			{
				// Assigning the current value raises no events. Both buttons are updated before
				// the events fire, so handlers see a consistent state.
				if (this.value != value)
				{
					this.value = value;
					trueButton.Checked = value;
					falseButton.Checked = !value;
					Invalidate();
					OnPropertyChanged(new PropertyChangedEventArgs("Value"));
					OnValueChanged();
				}
			}
		}

		[Category("Appearance")]
		[Description("Defines what the true and false buttons should display")]
		[DefaultValue(BooleanDisplayFormat.TrueFalse)]
		public BooleanDisplayFormat DisplayFormat
		{
			get { return displayFormat; }
			set
			{
				if (displayFormat != value)
				{
					displayFormat = value;
					switch (displayFormat)
					{
						case BooleanDisplayFormat.TrueFalse:
							trueButton.Text = "True";
							falseButton.Text = "False";
							break;
						case BooleanDisplayFormat.YesNo:
							trueButton.Text = "Yes";
							falseButton.Text = "No";
							break;
						case BooleanDisplayFormat.OnOff:
							trueButton.Text = "On";
							falseButton.Text = "Off";
							break;
						case BooleanDisplayFormat.EnableDisable:
							trueButton.Text = "Enable";
							falseButton.Text = "Disable";
							break;
						case BooleanDisplayFormat.Custom:
							trueButton.Text = trueText;
							falseButton.Text = falseText;
							break;
						default:
							// Reached only by an int cast that is not a declared member of
							// BooleanDisplayFormat.
							throw new Exception("Invalid value for DisplayFormat");
					}
					ResizeContent();
					Invalidate();
					OnPropertyChanged(new PropertyChangedEventArgs("DisplayFormat"));
				}
			}
		}

		[Category("Appearance")]
		[Description("Determins the text of the 'true' button. Only valid if DisplayFormat is set to Custom.")]
		public string TrueText
		{
			get { return trueText; }
			set
			{
				if (trueText != value)
				{
					trueText = value;
					// The text is stored whatever the format is. If DisplayFormat is switched to
					// Custom later, its setter copies the stored text onto the button.
					if (displayFormat == BooleanDisplayFormat.Custom)
					{
						trueButton.Text = value;
						ResizeContent();
						Invalidate();
					}
					OnPropertyChanged(new PropertyChangedEventArgs("TrueText"));
				}
			}
		}

		[Description("Determins the text of the 'false' button. Only valid if DisplayFormat is set to Custom.")]
		[Category("Appearance")]
		public string FalseText
		{
			get { return falseText; }
			set
			{
				if (falseText != value)
				{
					falseText = value;
					if (displayFormat == BooleanDisplayFormat.Custom)
					{
						falseButton.Text = value;
						ResizeContent();
						Invalidate();
					}
					OnPropertyChanged(new PropertyChangedEventArgs("FalseText"));
				}
			}
		}

		[DefaultValue(HorizontalAlignment.Left)]
		[Description("Determins the location of the buttons, in relation to the box.")]
		[Category("Appearance")]
		public HorizontalAlignment ButtonAlign
		{
			get { return buttonAlign; }
			set
			{
				if (buttonAlign != value)
				{
					buttonAlign = value;
					ResizeContent();
					Invalidate();
					OnPropertyChanged(new PropertyChangedEventArgs("ButtonAlign"));
				}
			}
		}

		[Category("Appearance")]
		[Description("Defines the width of the space between the buttons (including labels).")]
		[DefaultValue(4)]
		public int Spacing
		{
			get { return spacing; }
			set
			{
				if (spacing != value)
				{
					spacing = value;
					ResizeContent();
					Invalidate();
					OnPropertyChanged(new PropertyChangedEventArgs("Spacing"));
				}
			}
		}

		protected override Padding DefaultPadding
		{
			get
			{
				return new Padding(3);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(true)]
		public override bool AutoSize
		{
			get { return autoSize; }
			set
			{
				if (autoSize != value)
				{
					autoSize = value;
					// Turning AutoSize off leaves the current size as it is. Turning it on applies
					// FitSize through the Size property below, which keeps the width and
					// recomputes the height.
					if (autoSize)
						Size = FitSize;
					OnPropertyChanged(new PropertyChangedEventArgs("AutoSize"));
				}
			}
		}

		/// <summary>
		/// Hides base.Size, so assignments made through a BooleanBox reference keep only the width.
		/// The height is always forced to FitSize.Height; code holding a plain Control reference
		/// reaches base.Size instead.
		/// </summary>
		public new Size Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				Width = value.Width;
				Height = this.FitSize.Height;
			}
		}
		/// <summary>
		/// Built from the button bounds of the last ResizeContent. Example: default padding 3 and
		/// labels 13 high give text rects 17 high after inflation, so height = 6 + 17 - 2 = 21.
		/// </summary>
		private Size FitSize
		{
			get
			{
				return new Size(
					Padding.Horizontal + trueButton.Bounds.Width + falseButton.Bounds.Width + spacing,
					Padding.Vertical + Math.Max(trueButton.Bounds.Height, falseButton.Bounds.Height) - 2
					);
			}
		}

		[Browsable(false)]
		public int TextBaseline
		{
			// TextPadding takes back the inflation applied in the TextRect setter.
			get { return trueButton.TextRect.Bottom - BooleanButton.TextPadding - 1; }
		}

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		public event EventHandler ValueChanged;

		protected virtual void OnValueChanged()
		{
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}

		#endregion

		#region Overrides

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			SetHot(false, false);
			Invalidate();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Taking focus here lets the arrow and space keys work right after a click, and it lets
		/// OnPaint draw the focus rectangle.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			this.Focus();
			Invalidate();
			base.OnClick(e);
		}

		/// <summary>
		/// keyData includes modifiers, so Shift+Left does not match a case and goes to the base. A
		/// handled key returns true, so it is not processed further.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool result = true;
			if (msg.Msg == NativeMethods.WM_KEYDOWN || msg.Msg == NativeMethods.WM_SYSKEYDOWN)
			{
				switch (keyData)
				{
					case Keys.Left:
					case Keys.Up:
						Value = true;
						break;
					case Keys.Right:
					case Keys.Down:
						Value = false;
						break;
					case Keys.Space:
						Value = !Value;
						break;
					default:
						result = base.ProcessCmdKey(ref msg, keyData);
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// A left press over a button captures the mouse, so OnMouseUp still arrives when the
		/// button is released outside the control.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (trueButton.Bounds.Contains(e.Location))
			{
				SetHot(true, false);
				if (!leftButtonDown && e.Button == MouseButtons.Left)
				{
					leftButtonDown = true;
					Capture = true;
				}
			}
			else if (falseButton.Bounds.Contains(e.Location))
			{
				SetHot(false, true);
				if (!leftButtonDown && e.Button == MouseButtons.Left)
				{
					leftButtonDown = true;
					Capture = true;
				}
			}
			else
				SetHot(false, false);

			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// Only a release after a left press counts: this event also arrives when a context
			// menu disappears, without a matching MouseDown.
			if (!leftButtonDown)
				return;
			leftButtonDown = false;
			Capture = false;
			// OnMouseMove keeps Hot on whichever button is under the pointer. So the value follows
			// the button under the pointer at release; a release outside both buttons changes
			// nothing.
			if (trueButton.Hot && trueButton.Bounds.Contains(e.Location))
				Value = true;
			else if (falseButton.Hot && falseButton.Bounds.Contains(e.Location))
				Value = false;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (trueButton.Bounds.Contains(e.Location))
				SetHot(true, false);
			else if (falseButton.Bounds.Contains(e.Location))
				SetHot(false, true);
			else
				SetHot(false, false);

			Invalidate();
		}

		/// <summary>
		/// At most one button is hot at a time, because every caller passes at most one true.
		/// </summary>
		private void SetHot(bool trueHot, bool falseHot)
		{
			trueButton.Hot = trueHot;
			falseButton.Hot = falseHot;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeContent();
			Invalidate();
		}

		/// <summary>
		/// Both text rects get the same height: the largest of 13 and the two measured heights,
		/// centred in Height. The 12x13 glyphs are centred the same way, and SetX then places each
		/// pair. Example, Left alignment with Padding.Left 3 and a true label 30 wide: the button X
		/// is 3, its text rect is 34 wide, so Bounds.Right = 3 + 12 + 34 = 49 and the false button
		/// starts at 53.
		/// </summary>
		private void ResizeContent()
		{
			using (Graphics g = CreateGraphics())
			{
				const TextFormatFlags flags = TextFormatFlags.VerticalCenter;
				Size trueSize = TextRenderer.MeasureText(g, trueButton.Text, Font, ClientSize, flags);
				Size falseSize = TextRenderer.MeasureText(g, falseButton.Text, Font, ClientSize, flags);
				int height = Math.Max(BooleanButton.Height, Math.Max(trueSize.Height, falseSize.Height));
				trueSize.Height = height; // make height the biggest one
				falseSize.Height = height;

				trueButton.TextRect = new Rectangle(0, (Height - trueSize.Height) / 2, trueSize.Width, trueSize.Height);
				falseButton.TextRect = new Rectangle(0, (Height - falseSize.Height) / 2, falseSize.Width, falseSize.Height);
			}

			trueButton.ButtonRect = new Rectangle(0, (Height - BooleanButton.Height) / 2, BooleanButton.Width, BooleanButton.Height);
			falseButton.ButtonRect = new Rectangle(0, (Height - BooleanButton.Height) / 2, BooleanButton.Width, BooleanButton.Height);

			switch (buttonAlign)
			{
				case HorizontalAlignment.Left:
					trueButton.SetX(Padding.Left);
					falseButton.SetX(trueButton.Bounds.Right + spacing);
					break;
				case HorizontalAlignment.Right:
					// Right alignment places the false button against the right padding first,
					// then puts the true button Spacing pixels to its left.
					falseButton.SetX(Width - Padding.Right - falseButton.Bounds.Width);
					trueButton.SetX(falseButton.Bounds.Left - trueButton.Bounds.Width - spacing);
					break;
				case HorizontalAlignment.Center:
					// If the control is narrower than w, (Width - w) / 2 is negative and the true
					// button starts left of the client area.
					int w = falseButton.Bounds.Width + trueButton.Bounds.Width + spacing;
					trueButton.SetX((Width - w) / 2);
					falseButton.SetX(trueButton.Bounds.Right + spacing);
					break;
			}
		}

		/// <summary>
		/// The full background fill is needed because AllPaintingInWmPaint skips the separate
		/// background erase.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			using (Brush b = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(b, ClientRectangle);

			if (Focused)
			{
				if (value)
					focusRect = trueButton.TextRect;
				else
					focusRect = falseButton.TextRect;

				// Shrinking by TextPadding undoes the inflation the TextRect setter applied, so
				// the dotted frame hugs the measured label of the checked choice.
				focusRect.Inflate(-BooleanButton.TextPadding, -BooleanButton.TextPadding);

				ControlPaint.DrawFocusRectangle(e.Graphics, focusRect, SystemColors.ControlDark, BackColor);
			}

			DrawButton(e.Graphics, trueButton);
			DrawButton(e.Graphics, falseButton);
		}

		/// <summary>
		/// The disabled state wins over hover, and the label turns GrayText. The Pressed look
		/// appears only on the hot button while a left press is held.
		/// </summary>
		private void DrawButton(Graphics g, BooleanButton button)
		{
			const TextFormatFlags flags = TextFormatFlags.VerticalCenter;
			Color textColor = this.ForeColor;

			RadioButtonState state;
			if (!this.Enabled)
			{
				textColor = SystemColors.GrayText;
				if (button.Checked)
					state = RadioButtonState.CheckedDisabled;
				else
					state = RadioButtonState.UncheckedDisabled;
			}
			else if (button.Hot)
			{
				if (leftButtonDown)
				{
					if (button.Checked)
						state = RadioButtonState.CheckedPressed;
					else
						state = RadioButtonState.UncheckedPressed;
				}
				else
					if (button.Checked)
						state = RadioButtonState.CheckedHot;
					else
						state = RadioButtonState.UncheckedHot;
			}
			else
				if (button.Checked)
					state = RadioButtonState.CheckedNormal;
				else
					state = RadioButtonState.UncheckedNormal;

			ButtonRenderer.DrawRadioButton(g, button.ButtonRect, state);

			TextRenderer.DrawText(g, button.Text, Font, button.TextRect, textColor, flags);
		}

		#endregion

		#region Helper Class

		/// <summary>
		/// Holds the layout and state of one choice: a glyph rectangle, a label rectangle placed
		/// right after it, the text, and the Checked and Hot flags.
		/// </summary>
		internal class BooleanButton
		{
			public const int TextPadding = 2;
			public const int Height = 13;
			public const int Width = 12;

			private bool check = false;
			private bool hot = false;
			private Rectangle buttonRect = Rectangle.Empty;
			private Rectangle textRect = Rectangle.Empty;
			private string text = string.Empty;

			public BooleanButton(string text)
			{
				this.text = text;
			}

			/// <summary>
			/// Used for hit-testing and layout. It spans from the glyph's left edge across the
			/// combined widths, and it is as tall as the taller of the two rectangles.
			/// </summary>
			public Rectangle Bounds
			{
				get
				{
					return new Rectangle()
					{
						X = buttonRect.X,
						Y = Math.Min(buttonRect.Y, textRect.Y),
						Height = Math.Max(buttonRect.Height, textRect.Height),
						Width = buttonRect.Width + textRect.Width
					};
				}
			}

			public Rectangle ButtonRect
			{
				get { return buttonRect; }
				set { buttonRect = value; }
			}

			/// <summary>
			/// Every assignment grows the rectangle by TextPadding on all sides. For example,
			/// (0,5,30,13) is stored as (-2,3,34,17).
			/// </summary>
			public Rectangle TextRect
			{
				get { return textRect; }
				set
				{
					textRect = value;
					textRect.Inflate(TextPadding, TextPadding);
				}
			}

			public string Text
			{
				get { return text; }
				set { text = value; }
			}

			/// <summary>
			/// Keeps the Y positions and sizes, so it must run after ButtonRect and TextRect are
			/// assigned. The label is placed TextPadding pixels right of the glyph.
			/// </summary>
			public void SetX(int x)
			{
				buttonRect.X = x;
				textRect.X = buttonRect.Right + TextPadding;
			}

			public bool Checked
			{
				get { return check; }
				set { check = value; }
			}

			public bool Hot
			{
				get { return hot; }
				set { hot = value; }
			}
		}

		#endregion
	}
}

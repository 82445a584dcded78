using System.Windows.Forms.Layout;
using System.Windows.Forms;
using System.Drawing;

namespace Zenvodor.Controls
{
	/// <summary>
	/// Stacks children top to bottom at full width, offset by the container's Margin, and records
	/// the used height in Height.
	/// </summary>
	public class VerticalLayout : LayoutEngine
	{
		private int height;
		/// <summary>
		/// A negative Spacing means each child's own bottom Margin sets the gap.
		/// </summary>
		private int spacing = -1;
		private bool includeHidden;

		public int Height
		{
			get
			{
				return this.height;
			}
		}

		public int Spacing
		{
			get
			{
				return this.spacing;
			}
			set
			{
				this.spacing = value;
			}
		}

		public bool IncludeHidden
		{
			get
			{
				return this.includeHidden;
			}
			set
			{
				this.includeHidden = value;
			}
		}

		public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
		{
			Control container2 = container as Control;
			Rectangle displayRectangle = container2.DisplayRectangle;
			Point location = displayRectangle.Location;
			location.Offset(container2.Margin.Left, container2.Margin.Top);

			foreach (Control control2 in container2.Controls)
			{
				if (control2.Visible || this.includeHidden)
				{
					control2.Location = location;
					control2.Width = displayRectangle.Width - container2.Margin.Horizontal;
					if (this.spacing >= 0)
					{
						location.Offset(0, control2.Height + this.spacing);
					}
					else
					{
						location.Offset(0, control2.Height + control2.Margin.Bottom);
					}
				}
			}
			// Valid only after Layout has run; it is the bottom of the last placed child plus its
			// gap and the container's bottom margin.
			this.height = (location.Y + container2.Margin.Bottom);
			// Returning true asks the parent to lay out again, since the needed height may have
			// changed.
			return true;
		}

	}
}

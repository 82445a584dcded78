/*
 * Stacks a control's children top to bottom, each stretched to the display width less the parent's
 * horizontal margin, and records the height used in Height.
 */
using System.Windows.Forms.Layout;
using System.Windows.Forms;
using System.Drawing;

namespace Zenvodor.Controls
{
	public class VerticalLayout : LayoutEngine
	{
		private int height;
		/// <summary>
		/// Negative, the default, spaces children by each one's bottom margin; zero or more gives a
		/// fixed gap.
		/// </summary>
		private int spacing = -1;
		/// <summary>
		/// When set, hidden children are placed and take space as well.
		/// </summary>
		private bool includeHidden;

		/// <summary>
		/// Set only by Layout; it reads 0 before the first pass.
		/// </summary>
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
			// The container must be a Control; anything else fails with a NullReferenceException
			// on the next line.
			Control parent = container as Control;
			Rectangle displayRectangle = parent.DisplayRectangle;
			Point location = displayRectangle.Location;
			location.Offset(parent.Margin.Left, parent.Margin.Top);

			foreach (Control ctl in parent.Controls)
			{
				if (ctl.Visible || this.includeHidden)
				{
					ctl.Location = location;
					ctl.Width = displayRectangle.Width - parent.Margin.Horizontal;
					if (this.spacing >= 0)
					{
						location.Offset(0, ctl.Height + this.spacing);
					}
					else
					{
						location.Offset(0, ctl.Height + ctl.Margin.Bottom);
					}
				}
			}
			// Includes the gap after the last child: parent margins of 3, two children 20 high,
			// Spacing 5 and display Y 0 give 3 + 25 + 25 + 3 = 56.
			this.height = (location.Y + parent.Margin.Bottom);
			// True asks the container's parent to perform layout again.
			return true;
		}

	}
}

/*
 * A WinForms layout engine that places a container's children in one horizontal row, in collection
 * order. Each placed child is stretched to the container's display height minus its vertical
 * margin. The chosen style picks the start edge. After each pass, the row's extent is stored in
 * Width so callers can size the container to fit.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Drawing;

namespace Zenvodor.Controls
{
	public class HorizontalLayout : LayoutEngine
	{
		/// <summary>
		/// Zero until the first Layout call; every pass overwrites it.
		/// </summary>
		private int width;
		public int Width 
		{
			get { return width; }
		}

		/// <summary>
		/// A negative value means each child's own Margin.Right is used as the gap after it.
		/// </summary>
		private int spacing = -1;
		public int Spacing
		{
			get { return spacing; }
			set { spacing = value; }
		}

		/// <summary>
		/// When false, invisible children take no slot and keep their old positions and sizes.
		/// </summary>
		private bool includeHidden = false;
		public bool IncludeHidden 
		{
			get { return includeHidden; }
			set { includeHidden = value; }
		}
		
		private HorizontalLayoutStyle layoutStyle = HorizontalLayoutStyle.LeftToRight;
		public HorizontalLayoutStyle LayoutStyle 
		{
			get { return layoutStyle; }
			set { layoutStyle = value; }
		}

		public override bool Layout(object container, LayoutEventArgs layoutEventArgs) 
		{
			// A container that is not a Control gives null here, which then fails inside the
			// chosen layout method.
			Control parent = container as Control;
			switch(layoutStyle)
			{
				case HorizontalLayoutStyle.LeftToRight:
					LayoutLeftToRight(parent);
					break;
				case HorizontalLayoutStyle.RightToLeft:
					LayoutRightToLeft(parent);
					break;
				case HorizontalLayoutStyle.Fill:
					LayoutFill(parent);
					break;
				default :
					throw new Exception("Invalid HorizontalLayoutStyle value: " + layoutStyle.ToString());
			}
			return true;
		}


		private void LayoutLeftToRight(Control parent)
		{
			Rectangle r = parent.DisplayRectangle;
			Point pos = r.Location;
			
			// Add left margin
			pos.Offset(parent.Margin.Left, parent.Margin.Top);

			foreach (Control ctl in parent.Controls)
			{
				if (ctl.Visible || includeHidden)
				{
					ctl.Location = pos;
					ctl.Height = r.Height - parent.Margin.Vertical;

					if (spacing >= 0)
					{
						pos.Offset(ctl.Width + spacing, 0);
					}
					else
					{
						pos.Offset(ctl.Width + ctl.Margin.Right, 0);
					}
				}
			}
			// Example: display area at X=0, margins 3, two children 50 wide, spacing 2: pos.X goes
			// 3, 55, 107, so Width is 110, counting the gap after the last child.
			width = pos.X + parent.Margin.Right;
		}

		private void LayoutRightToLeft(Control parent)
		{
			Rectangle r = parent.DisplayRectangle;
			// The first child in the collection ends up rightmost; each offset happens before
			// placement, so a child's right edge sits at the current position.
			Point pos = r.Location;

			// Hop to right of parent visible area
			pos.Offset(r.Width, 0);
			
			// Add right margin
			pos.Offset(-parent.Margin.Right, parent.Margin.Top);

			foreach (Control ctl in parent.Controls)
			{
				
				if (ctl.Visible || includeHidden)
				{
					if (spacing >= 0)
					{
						pos.Offset(-(ctl.Width+ spacing), 0);
					}
					else
					{
						pos.Offset(-(ctl.Width + ctl.Margin.Right), 0);
					}
					
					ctl.Location = pos;
					ctl.Height = r.Height - parent.Margin.Vertical;
				}
			}
			// Example: display area 0..200, margins 3, one child 50 wide, spacing 2: pos.X goes
			// 197 then 145, so Width is 200-(145-3)=58.
			width = r.Width - (pos.X - parent.Margin.Left);
		}



		/// <summary>
		/// Positions and heights are set exactly as in LayoutLeftToRight; child widths are not
		/// changed.
		/// </summary>
		private void LayoutFill(Control parent)
		{
			Rectangle r = parent.DisplayRectangle;
			Point pos = r.Location;

			// Add margins
			pos.Offset(parent.Margin.Left, parent.Margin.Top);
			
			foreach (Control ctl in parent.Controls)
			{
				if (ctl.Visible || includeHidden)
				{
					ctl.Location = pos;
					ctl.Height = r.Height - parent.Margin.Vertical;

					if (spacing >= 0)
					{
						pos.Offset(ctl.Width + spacing, 0);
					}
					else
					{
						pos.Offset(ctl.Width + ctl.Margin.Right, 0);
					}
				}
			}
			width = pos.X + parent.Margin.Right;
		}
	}
}

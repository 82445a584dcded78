/*
 * Lays out a ToolBoxContainer by stacking every visible child top to bottom at the full display
 * width, with SplitterWidth between boxes. An expanded box that reaches past the display height is
 * shortened to fit. When FillLast is set, the last expanded visible box then grows to take the
 * leftover space, and the visible boxes after it move down.
 */
using System.Windows.Forms.Layout;
using System.Windows.Forms;
using System.Drawing;

namespace Zenvodor.Controls
{
	class ToolBoxLayout : LayoutEngine
	{
		/// <summary>
		/// Returns false, so the container's parent is not asked to lay out again.
		/// </summary>
		public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
		{
			ToolBoxContainer ownerControl = container as ToolBoxContainer;
			if (ownerControl == null)
			{
				// Containers of any other type get the base engine's behaviour.
				base.Layout(container, layoutEventArgs);
				return false;
			}
			Rectangle displayRectangle = ownerControl.DisplayRectangle;
			Point location = displayRectangle.Location;
			ToolBox box = null;

			// Every child is cast to ToolBox, so a child of another type throws
			// InvalidCastException.
			foreach (ToolBox child in ownerControl.Controls)
			{
				if (child.Visible)
				{
					child.Location = location;
					child.Width = displayRectangle.Width;
					// Example: with display height 300, a box at Y 250 with height 80 has Bottom
					// 330 and is cut to 50; collapsed boxes keep their height.
					if ((!child.Collapsed) && (child.Bottom >= displayRectangle.Height))
					{
						child.Height -= child.Bottom - displayRectangle.Height;
					}
					location.X = displayRectangle.X;
					location.Y += child.Height + ownerControl.SplitterWidth;
					box = child;
				}
			}

            if ((box != null) && ownerControl.FillLast)
            {
                // Walks back from the last visible box; collapsed boxes keep their height and
                // their space is reserved beneath the expanded one that grows, and they move
                // down by as much as it grew.
                int lastIndex = ownerControl.Controls.GetChildIndex(box);
                int collapsedHeight = 0;
                for (int i = lastIndex; i >= 0; i--)
                {
                    box = ownerControl.Controls[i] as ToolBox;
                    // Hidden boxes take no space and are not grown.
                    if (!box.Visible)
                        continue;
                    if (box.Collapsed)
                    {
                        collapsedHeight += box.Height + ownerControl.SplitterWidth;
                        continue;
                    }
                    // Stops if this box already reaches the space left above the collapsed boxes.
                    if (box.Bottom >= (displayRectangle.Height - collapsedHeight))
                    {
                        break;
                    }
                    // Example: with display height 300, collapsed boxes below totalling 40 and
                    // this box ending at 200, it grows by 60.
                    int growth = displayRectangle.Height - box.Bottom - collapsedHeight;
                    box.Height += growth;
                    for (int j = i + 1; j <= lastIndex; j++)
                    {
                        if (ownerControl.Controls[j].Visible)
                            ownerControl.Controls[j].Top += growth;
                    }
                    break;
                }
            }

            return false;

        }
	}
}

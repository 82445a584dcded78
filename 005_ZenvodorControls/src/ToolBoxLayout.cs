using System.Windows.Forms.Layout;
using System.Windows.Forms;
using System.Drawing;

namespace Zenvodor.Controls
{
	/// <summary>
	/// Lays out a ToolBoxContainer: each visible ToolBox gets the full display width, stacked with
	/// SplitterWidth gaps; an expanded box that runs past the bottom is trimmed. Every child must
	/// be a ToolBox or the cast throws.
	/// </summary>
	class ToolBoxLayout : LayoutEngine
	{
		public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
		{
			ToolBoxContainer ownerControl = container as ToolBoxContainer;
			if (ownerControl == null)
			{
				// For any other container it falls back to the base engine and asks no further
				// layout of the parent.
				base.Layout(container, layoutEventArgs);
				return false;
			}
			Rectangle displayRectangle = ownerControl.DisplayRectangle;
			Point location = displayRectangle.Location;
			ToolBox box = null;

			foreach (ToolBox box2 in ownerControl.Controls)
			{
				if (box2.Visible)
				{
					box2.Location = location;
					box2.Width = displayRectangle.Width;
					// Compares Bottom with the display height, not its bottom edge, so top padding
					// is not counted.
					if ((!box2.Collapsed) && (box2.Bottom >= displayRectangle.Height))
					{
						box2.Height -= box2.Bottom - displayRectangle.Height;
					}
					location.X = displayRectangle.X;
					location.Y += box2.Height + ownerControl.SplitterWidth;
					box = box2;
				}
			}

            if ((box != null) && ownerControl.FillLast)
            {
                // Walks back from the last visible box; collapsed boxes keep their height and
                // their space is reserved beneath the expanded one that grows.
                int val1 = ownerControl.Controls.GetChildIndex(box);
                int num2 = 0;
                for (int i = val1; i >= 0; i--)
                {
                    box = ownerControl.Controls[i] as ToolBox;
                    // Hidden boxes take no space and are not grown.
                    if (!box.Visible)
                        continue;
                    if (box.Collapsed)
                    {
                        num2 += box.Height + ownerControl.SplitterWidth;
                        continue;
                    }
                    if (box.Bottom >= (displayRectangle.Height - num2))
                    {
                        break;
                    }
                    // Grows the nearest expanded box so that it plus the collapsed boxes below
                    // fill the rest. For example, height 200, Bottom 120 and one collapsed 20-high
                    // box with a 2 gap: 80 - 22 = 58 extra.
                    box.Height += displayRectangle.Height - box.Bottom - num2;
                    break;
                }
            }

            return false;

        }
	}
}

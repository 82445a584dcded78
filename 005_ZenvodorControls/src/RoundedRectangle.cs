using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zenvodor.Controls
{
	/// <summary>
	/// Builds rectangle outlines whose chosen corners are rounded with a quarter circle of the
	/// given radius; the other corners stay square.
	/// </summary>
	public static class RoundedRectangle
	{
		public static GraphicsPath Create(Rectangle rect, int radius)
		{
			return Create(rect, radius, RectangleCorners.All);
		}

		public static GraphicsPath Create(Rectangle rect, int radius, RectangleCorners corners)
		{
			int d = radius * 2;
			GraphicsPath path = new GraphicsPath();

			// Corners are added clockwise from the top left; the path joins each to the next
			// with a straight edge.
			if ((corners & RectangleCorners.TopLeft) != 0)
				path.AddArc(rect.Left, rect.Top, d, d, 180, 90);
			else
				path.AddLine(rect.Left, rect.Top, rect.Left, rect.Top);

			if ((corners & RectangleCorners.TopRight) != 0)
				path.AddArc(rect.Right - d, rect.Top, d, d, 270, 90);
			else
				path.AddLine(rect.Right, rect.Top, rect.Right, rect.Top);

			if ((corners & RectangleCorners.BottomRight) != 0)
				path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
			else
				path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);

			if ((corners & RectangleCorners.BottomLeft) != 0)
				path.AddArc(rect.Left, rect.Bottom - d, d, d, 90, 90);
			else
				path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Bottom);

			path.CloseFigure();
			return path;
		}
	}
}

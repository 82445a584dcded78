using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Zenvodor.Controls;

/// <summary>
/// Draws the push buttons, radio glyphs and arrows of the controls, with the themed Windows Forms
/// renderers, which fall back to classic drawing where visual styles are off.
/// </summary>
public static class ButtonRenderer {
    public static void DrawButton(Graphics g, Rectangle rect, PushButtonState state) {
        System.Windows.Forms.ButtonRenderer.DrawButton(g, rect, state);
    }

    /// <summary>
    /// The glyph keeps its own size and is drawn at the top-left corner of rect.
    /// </summary>
    public static void DrawRadioButton(Graphics g, Rectangle rect, RadioButtonState state) {
        RadioButtonRenderer.DrawRadioButton(g, rect.Location, state);
    }

    /// <summary>
    /// Fills a triangle 9 px across and 5 px deep, centred in rect, pointing the given way.
    /// </summary>
    public static void DrawArrow(Graphics g, Rectangle rect, Color color, ArrowDirection direction) {
        var c = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        var points = direction switch {
            ArrowDirection.Left => new[] { new Point(c.X - 2, c.Y), new Point(c.X + 2, c.Y - 4), new Point(c.X + 2, c.Y + 4) },
            ArrowDirection.Right => new[] { new Point(c.X + 2, c.Y), new Point(c.X - 2, c.Y - 4), new Point(c.X - 2, c.Y + 4) },
            ArrowDirection.Up => new[] { new Point(c.X, c.Y - 2), new Point(c.X - 4, c.Y + 2), new Point(c.X + 4, c.Y + 2) },
            _ => new[] { new Point(c.X, c.Y + 2), new Point(c.X - 4, c.Y - 2), new Point(c.X + 4, c.Y - 2) },
        };
        using var brush = new SolidBrush(color);
        g.FillPolygon(brush, points);
    }
}

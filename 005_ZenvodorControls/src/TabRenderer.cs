/*
 * Paints single tabs and small scroll arrows with GDI+ and TextRenderer, using system colors. Each
 * DrawTab overload fills a rounded, gradient-shaded tab shape for the given state and alignment.
 * When text is supplied it then draws the caption on top, and overloads without an alignment use
 * Top. Left and Right captions are rendered into an offscreen bitmap and rotated so they read
 * along the tab. The arrow routine is independent and draws an optional hover box plus a filled
 * triangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Zenvodor.Controls;

public static class TabRenderer {
    public static void DrawTab(Graphics g, Rectangle bounds, TabState state) {
        DrawTabBackground(g, bounds, state, TabAlignment.Top);
    }

    public static void DrawTab(Graphics g, Rectangle bounds, TabState state, TabAlignment align) {
        DrawTabBackground(g, bounds, state, align);
    }

    public static void DrawTab(Graphics g, Rectangle bounds, string text, Font font, TabState state) {
        DrawTabBackground(g, bounds, state, TabAlignment.Top);
        DrawTabText(g, bounds, text, font, state, TabAlignment.Top);
    }

    public static void DrawTab(Graphics g, Rectangle bounds, string text, Font font, TabState state, TabAlignment align) {
        DrawTabBackground(g, bounds, state, align);
        DrawTabText(g, bounds, text, font, state, align);
    }

    public static void DrawArrow(Graphics g, Rectangle bounds, bool active, bool hover, TabArrow type) {
        if (hover) {
            // The hover box is shrunk by a pixel so its outline, which GDI+ draws on the right and
            // bottom coordinates, stays inside bounds.
            var rect = bounds;
            rect.Width -= 1;
            rect.Height -= 1;
            g.FillRectangle(SystemBrushes.ControlLightLight, rect);
            g.DrawRectangle(SystemPens.ControlDark, rect);
        }

        // The triangle is built from fixed offsets around the center, so the arrow keeps the same
        // size whatever the bounds. Bounds (0, 0, 15, 15) give a center of (7, 7).
        var center = new Point(bounds.X + (bounds.Width / 2), bounds.Y + (bounds.Height / 2));
        var points = new Point[3];
        var brush = active ? SystemBrushes.ControlDarkDark : SystemBrushes.ControlDark;
        // A TabArrow value outside the four cases leaves all three points at (0, 0), so the fill
        // covers no area.
        switch (type) {
            case TabArrow.Up:
                points[0] = new Point(center.X, center.Y - 3);
                points[1] = new Point(center.X + 5, center.Y + 2);
                points[2] = new Point(center.X - 4, center.Y + 2);
                break;
            case TabArrow.Down:
                points[0] = new Point(center.X - 3, center.Y - 2);
                points[1] = new Point(center.X + 4, center.Y - 2);
                points[2] = new Point(center.X, center.Y + 2);
                break;
            case TabArrow.Left:
                points[0] = new Point(center.X + 2, center.Y - 4);
                points[1] = new Point(center.X + 2, center.Y + 4);
                points[2] = new Point(center.X - 2, center.Y);
                break;
            case TabArrow.Right:
                points[0] = new Point(center.X - 1, center.Y - 4);
                points[1] = new Point(center.X - 1, center.Y + 4);
                points[2] = new Point(center.X + 3, center.Y);
                break;
        }

        g.FillPolygon(brush, points);
    }

    private static void DrawTabBackground(Graphics g, Rectangle bounds, TabState state, TabAlignment align) {
        var startColor = SystemColors.ControlDark;
        var endColor = SystemColors.ControlDarkDark;
        var borderColor = SystemColors.ControlDarkDark;
        var radius = 3;
        // Normal tabs use a dark gradient with radius 3. Disabled lightens the gradient, and
        // Selected uses the lightest colors with radius 5. Hot keeps the normal fill but outlines
        // it in light blue.
        switch (state) {
            case TabState.Disabled:
                startColor = SystemColors.Control;
                endColor = SystemColors.ControlDark;
                break;
            case TabState.Selected:
                startColor = SystemColors.ControlLightLight;
                endColor = SystemColors.Control;
                radius = 5;
                break;
            case TabState.Hot:
                borderColor = Color.LightBlue;
                break;
        }

        var swap = Color.Empty;
        RectangleCorners corners;
        LinearGradientMode linearGradientMode;
        // The gradient brush always runs top to bottom or left to right. Swapping the colors for
        // Bottom and Right tabs keeps the start color on the tab's outer edge, away from the page,
        // in every alignment.
        switch (align) {
            case TabAlignment.Left:
                corners = RectangleCorners.Left;
                linearGradientMode = LinearGradientMode.Horizontal;
                break;
            case TabAlignment.Right:
                corners = RectangleCorners.Right;
                linearGradientMode = LinearGradientMode.Horizontal;
                swap = startColor;
                startColor = endColor;
                endColor = swap;
                break;
            case TabAlignment.Bottom:
                corners = RectangleCorners.Bottom;
                linearGradientMode = LinearGradientMode.Vertical;
                swap = startColor;
                startColor = endColor;
                endColor = swap;
                break;
            default:
                corners = RectangleCorners.Top;
                linearGradientMode = LinearGradientMode.Vertical;
                break;
        }

        // The caller's smoothing mode is saved here and restored at the end, so other drawing on g
        // keeps its setting.
        var smoothingMode = g.SmoothingMode;
        g.SmoothingMode = SmoothingMode.HighQuality;
        using (var graphicsPath = RoundedRectangle.Create(bounds, radius, corners)) {
            using (var linearGradientBrush = new LinearGradientBrush(bounds, startColor, endColor, linearGradientMode)) {
                g.FillPath(linearGradientBrush, graphicsPath);
            }

            using (var pen = new Pen(borderColor)) {
                g.DrawPath(pen, graphicsPath);
            }
        }

        g.SmoothingMode = smoothingMode;
    }

    private static void DrawTabText(Graphics g, Rectangle bounds, string text, Font font, TabState state, TabAlignment align) {
        if (string.IsNullOrEmpty(text)) {
            return;
        }

        // Normal keeps ControlLightLight to contrast with its dark gradient; each other state
        // switches to its own color.
        var textColor = SystemColors.ControlLightLight;
        switch (state) {
            case TabState.Disabled:
                textColor = SystemColors.ControlDarkDark;
                break;
            case TabState.Selected:
                textColor = SystemColors.ControlText;
                break;
            case TabState.Hot:
                textColor = Color.LightBlue;
                break;
        }

        // Left tabs rotate the caption 270 degrees so it reads bottom to top. Right tabs rotate it
        // 90 degrees so it reads top to bottom.
        switch (align) {
            case TabAlignment.Left:
                DrawTabTextVertical(g, bounds, text, font, textColor, RotateFlipType.Rotate270FlipNone);
                break;
            case TabAlignment.Right:
                DrawTabTextVertical(g, bounds, text, font, textColor, RotateFlipType.Rotate90FlipNone);
                break;
            default:
                DrawTabTextHorizontal(g, bounds, text, font, textColor);
                break;
        }
    }

    private static void DrawTabTextHorizontal(Graphics g, Rectangle bounds, string text, Font font, Color textColor) {
        var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
        TextRenderer.DrawText(g, text, font, bounds, textColor, flags);
    }

    private static void DrawTabTextVertical(Graphics g, Rectangle bounds, string text, Font font, Color textColor, RotateFlipType rotateFlipType) {
        // The bitmap swaps the bounds' dimensions so the text is laid out horizontally along the
        // tab's length. For 20 by 80 bounds it is 80 by 20, and it becomes 20 by 80 after
        // rotation. A new bitmap starts transparent, so only the glyphs cover the tab.
        using (var bitmap = new Bitmap(bounds.Height, bounds.Width)) {
            using (var graphics = Graphics.FromImage(bitmap)) {
                graphics.PageUnit = GraphicsUnit.Point;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                var rect = new Rectangle(0, 0, bounds.Height, bounds.Width);
                var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;
                TextRenderer.DrawText(graphics, text, font, rect, textColor, flags);
                // Flushing completes the drawing before the bitmap is rotated.
                graphics.Flush();
            }

            bitmap.RotateFlip(rotateFlipType);
            // DrawImageUnscaled places the rotated bitmap at its own size, at the top-left corner
            // of bounds.
            g.DrawImageUnscaled(bitmap, bounds);
        }
    }
}

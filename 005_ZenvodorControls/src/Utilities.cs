/*
 * Static helpers that turn a ContentAlignment into drawing settings, plus one color helper.
 * AlignFormatFlags maps an alignment to TextFormatFlags for TextRenderer. AlignStringFormat builds
 * a StringFormat for GDI+ DrawString. AlignContent computes where a size sits inside a rectangle,
 * and AdjustColor moves a color's RGB channels toward black or white. The methods share no state
 * and do not call each other.
 */
using System.Windows.Forms;

namespace Zenvodor.Controls
{
    /// <summary>
    /// Provides a set of utility methods for working with controls
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Gets TextFormatFlags based on the value of a <see cref="System.Drawing.ContentAlignment"/>
        /// </summary>
        /// <param name="alignment">The <see cref="System.Drawing.ContentAlignment"/> to evaluate</param>
        /// <returns>A <see cref="TextFormatFlags"/> value that represents <paramref name="alignment"/></returns>
        /// <exception cref="System.Exception">When <paramref name="alignment"/> holds an invalid value.</exception>
        public static TextFormatFlags AlignFormatFlags(System.Drawing.ContentAlignment alignment)
        {
            // TopLeft maps to Default because the left and top flags are zero in TextFormatFlags.
            // For the same reason, MiddleLeft needs only VerticalCenter and BottomLeft needs only
            // Bottom.
            switch (alignment)
            {
                case System.Drawing.ContentAlignment.TopLeft: return TextFormatFlags.Default;
                case System.Drawing.ContentAlignment.TopCenter: return TextFormatFlags.HorizontalCenter;
                case System.Drawing.ContentAlignment.TopRight: return TextFormatFlags.Right;
                case System.Drawing.ContentAlignment.MiddleLeft: return TextFormatFlags.VerticalCenter;
                case System.Drawing.ContentAlignment.MiddleCenter: return TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                case System.Drawing.ContentAlignment.MiddleRight: return TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                case System.Drawing.ContentAlignment.BottomLeft: return TextFormatFlags.Bottom;
                case System.Drawing.ContentAlignment.BottomCenter: return TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                case System.Drawing.ContentAlignment.BottomRight: return TextFormatFlags.Bottom | TextFormatFlags.Right;
            }
            // Reached for any value that is not one of the nine named members, such as a cast
            // integer or two members combined with OR, because the switch returns only on exact
            // matches.
            throw new System.Exception("Invalid value for ContentAlignment");
        }

        /// <summary>
        /// Gets a <see cref="System.Drawing.StringFormat"/> based on the value of a <see cref="System.Drawing.ContentAlignment"/>
        /// </summary>
        /// <param name="alignment">The <see cref="System.Drawing.ContentAlignment"/> to evaluate</param>
        /// <returns>A <see cref="System.Drawing.StringFormat"/> that represents <paramref name="alignment"/></returns>
        /// <exception cref="System.Exception">When <paramref name="alignment"/> holds an invalid value.</exception>
        public static System.Drawing.StringFormat AlignStringFormat(System.Drawing.ContentAlignment alignment)
        {
            // A new object is built on every call. The caller owns it and, since StringFormat is
            // IDisposable, is responsible for disposing it.
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            switch (alignment)
            {
                // Alignment sets the horizontal position and LineAlignment the vertical one. Near
                // means left or top, Center means middle, and Far means right or bottom in
                // left-to-right text.
                case System.Drawing.ContentAlignment.BottomCenter:
                    sf.Alignment = System.Drawing.StringAlignment.Center;
                    sf.LineAlignment = System.Drawing.StringAlignment.Far;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                    sf.Alignment = System.Drawing.StringAlignment.Near;
                    sf.LineAlignment = System.Drawing.StringAlignment.Far;
                    break;
                case System.Drawing.ContentAlignment.BottomRight:
                    sf.Alignment = System.Drawing.StringAlignment.Far;
                    sf.LineAlignment = System.Drawing.StringAlignment.Far;
                    break;
                case System.Drawing.ContentAlignment.MiddleCenter:
                    sf.Alignment = System.Drawing.StringAlignment.Center;
                    sf.LineAlignment = System.Drawing.StringAlignment.Center;
                    break;
                case System.Drawing.ContentAlignment.MiddleLeft:
                    sf.Alignment = System.Drawing.StringAlignment.Near;
                    sf.LineAlignment = System.Drawing.StringAlignment.Center;
                    break;
                case System.Drawing.ContentAlignment.MiddleRight:
                    sf.Alignment = System.Drawing.StringAlignment.Far;
                    sf.LineAlignment = System.Drawing.StringAlignment.Center;
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                    sf.Alignment = System.Drawing.StringAlignment.Center;
                    sf.LineAlignment = System.Drawing.StringAlignment.Near;
                    break;
                case System.Drawing.ContentAlignment.TopLeft:
                    sf.Alignment = System.Drawing.StringAlignment.Near;
                    sf.LineAlignment = System.Drawing.StringAlignment.Near;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                    sf.Alignment = System.Drawing.StringAlignment.Far;
                    sf.LineAlignment = System.Drawing.StringAlignment.Near;
                    break;
                default:
                    // Unlike AlignContent, this method rejects unmatched values instead of falling
                    // back to top-left.
                    throw new System.Exception("Invalid value for ContentAlignment");
            }
            return sf;
        }

        /// <summary>
        /// Gets a new rectangle thats aligns <paramref name="size"/> inside of <paramref name="rect"/>
        /// </summary>
        /// <param name="size">The size to align</param>
        /// <param name="rect">The rectangle to align <paramref name="size"/> within</param>
        /// <param name="alignment">Specifies how to align the image</param>
        /// <returns></returns>
        public static System.Drawing.Rectangle AlignContent(System.Drawing.Size size, System.Drawing.Rectangle rect, System.Drawing.ContentAlignment alignment)
        {
            // Every case starts from the rectangle's top-left corner. TopLeft and any unmatched
            // value match no case, so they return the size placed at rect.Location.
            System.Drawing.Point pt = rect.Location;
            switch (alignment)
            {
                case System.Drawing.ContentAlignment.BottomCenter:
                    // Centering rounds the half-difference up. For a rect width of 101 and a size
                    // width of 50, 51/2 = 25.5 becomes 26, so the odd pixel goes on the left. If
                    // the size is wider than the rect, the offset is negative: width 50 and size
                    // 60 give -5, placing the content 5 pixels left of rect.X.
                    pt.X += (int)System.Math.Ceiling((float)(rect.Width - size.Width) / 2);
                    // Bottom alignment sets Y from rect.Bottom rather than adding an offset. For
                    // rect Y 10 and height 40, Bottom is 50, so a height of 16 gives Y = 34.
                    pt.Y = rect.Bottom - size.Height;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                    pt.Y = rect.Bottom - size.Height;
                    break;
                case System.Drawing.ContentAlignment.BottomRight:
                    // Right alignment places the content's right edge on rect.Right. For rect X 0,
                    // width 100 and a size width of 30, X = 70.
                    pt.X = rect.Right - size.Width;
                    pt.Y = rect.Bottom - size.Height;
                    break;
                case System.Drawing.ContentAlignment.MiddleCenter:
                    pt.X += (int)System.Math.Ceiling((float)(rect.Width - size.Width) / 2);
                    pt.Y += (int)System.Math.Ceiling((float)(rect.Height - size.Height) / 2);
                    break;
                case System.Drawing.ContentAlignment.MiddleLeft:
                    pt.Y += (int)System.Math.Ceiling((float)(rect.Height - size.Height) / 2);
                    break;
                case System.Drawing.ContentAlignment.MiddleRight:
                    pt.X = rect.Right - size.Width;
                    pt.Y += (int)System.Math.Ceiling((float)(rect.Height - size.Height) / 2);
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                    pt.X += (int)System.Math.Ceiling((float)(rect.Width - size.Width) / 2);
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                    pt.X = rect.Right - size.Width;
                    break;
            }
            // The returned rectangle keeps the requested size unchanged; nothing is clipped to
            // rect, so oversized content extends past its edges.
            return new System.Drawing.Rectangle(pt, size);
        }

        /// <summary>
        /// Adjusts the brightness of <paramref name="color"/> by <paramref name="adjustment"/>
        /// </summary>
        /// <param name="color">The color to adjust</param>
        /// <param name="adjustment">The ammount to adjust the brightness. Must be between -1 and 1</param>
        /// <returns>An adjusted <see cref="System.Drawing.Color"/>.</returns>
        public static System.Drawing.Color AdjustColor(System.Drawing.Color color, float adjustment)
        {
            // The check runs before any arithmetic. Both ends, -1 and 1, are accepted.
            if (adjustment < -1 || adjustment > 1)
                throw new System.ArgumentOutOfRangeException("adjustment", "Adjustment must be between -1 and 1");

            float R = color.R;
            float G = color.G;
            float B = color.B;

            // A negative adjustment scales each channel toward black by the factor 1 + adjustment.
            // For example, -0.25 turns R 200 into 200 × 0.75 = 150, and -1 turns every channel
            // into 0.
            if (adjustment < 0)
            {
                adjustment = 1 + adjustment;
                R *= adjustment;
                G *= adjustment;
                B *= adjustment;
            }
            else
            {
                // A positive adjustment moves each channel that fraction of the remaining distance
                // to 255. For example, R 100 with 0.5 gives 155 × 0.5 + 100 = 177.5, and an
                // adjustment of 1 gives 255.
                R = ((255 - R) * adjustment) + R;
                G = ((255 - G) * adjustment) + G;
                B = ((255 - B) * adjustment) + B;
            }

            // The int casts truncate, so 177.5 becomes 177. Alpha is copied unchanged, and the
            // range check keeps every channel within 0–255 for FromArgb.
            return System.Drawing.Color.FromArgb(color.A, (int)R, (int)G, (int)B);
        }

    }
}

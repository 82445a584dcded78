/*
 * Draws slider parts (track, tick marks and thumb), a button with an arrow, and a text box frame
 * onto a caller's Graphics. Each slider method uses TrackBarRenderer when visual styles are
 * supported. Otherwise it falls back to ControlPaint etched lines, sunken borders and plain
 * buttons, so callers need not check support themselves. The class holds no state; its only shared
 * value is the fallback tick width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Zenvodor.Controls;

public static class SliderRenderer {
    /// <summary>
    /// Thickness in pixels of each fallback tick. It is also subtracted from the span so the last
    /// tick ends on the far edge.
    /// </summary>
    private const int lineWidth = 2;

    public static void DrawHorizontalTicks(Graphics g, Rectangle rect, int numTicks) {
        // A count of 1 is handled separately in the fallback because the spacing divisor would be
        // zero. The single etched line goes at the left edge instead.
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawHorizontalTicks(g, rect, numTicks, EdgeStyle.Etched);
        else if (numTicks == 1)
                    ControlPaint.DrawBorder3D(g, new Rectangle(rect.X, rect.Y, lineWidth, rect.Height), Border3DStyle.Etched, Border3DSide.Left);
        else {
            // Ticks are spread evenly from the left edge so the last one ends on the right edge.
            // Width 102 with 5 ticks gives spacing (102 - 2) / 4 = 25 and lines at X+100, 75, 50,
            // 25 and 0, drawn from last to first. A count of zero or less skips the loop and draws
            // nothing.
            var spacing = (rect.Width - lineWidth) / (float)(numTicks - 1);
            while (numTicks > 0) {
                var x = rect.X + ((numTicks - 1) * spacing);
                ControlPaint.DrawBorder3D(g, new Rectangle((int)Math.Round(x), rect.Y, lineWidth, rect.Height), Border3DStyle.Etched, Border3DSide.Left);
                numTicks--;
            }
        }
    }

    public static void DrawHorizontalTrack(Graphics g, Rectangle rect) {
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawHorizontalTrack(g, rect);
        else
                    ControlPaint.DrawBorder3D(g, rect, Border3DStyle.SunkenOuter);
    }

    public static void DrawVerticalTicks(Graphics g, Rectangle rect, int numTicks) {
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawVerticalTicks(g, rect, numTicks, EdgeStyle.Etched);
        else if (numTicks == 1)
                    ControlPaint.DrawBorder3D(g, new Rectangle(rect.X, rect.Y, rect.Width, lineWidth), Border3DStyle.Etched, Border3DSide.Top);
        else {
            // Same layout as the horizontal ticks, measured down the height: the last tick's top
            // sits lineWidth above the bottom edge.
            var spacing = (rect.Height - lineWidth) / (float)(numTicks - 1);
            while (numTicks > 0) {
                var y = rect.Y + ((numTicks - 1) * spacing);
                ControlPaint.DrawBorder3D(g, new Rectangle(rect.X, (int)Math.Round(y), rect.Width, lineWidth), Border3DStyle.Etched, Border3DSide.Top);
                numTicks--;
            }
        }
    }

    public static void DrawVerticalTrack(Graphics g, Rectangle rect) {
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawVerticalTrack(g, rect);
        else
                    ControlPaint.DrawBorder3D(g, rect, Border3DStyle.SunkenOuter);
    }

    /// <summary>
    /// Without visual styles the pointed shape is lost and a rectangular button thumb is drawn; the
    /// other three pointing variants do the same.
    /// </summary>
    public static void DrawLeftPointingThumb(Graphics g, Rectangle rect, TrackBarThumbState state) {
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawLeftPointingThumb(g, rect, state);
        else
                    DrawHorizontalThumb(g, rect, state);
    }

    public static void DrawRightPointingThumb(Graphics g, Rectangle rect, TrackBarThumbState state) {
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawRightPointingThumb(g, rect, state);
        else
                    DrawHorizontalThumb(g, rect, state);
    }

    public static void DrawTopPointingThumb(Graphics g, Rectangle rect, TrackBarThumbState state) {
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawTopPointingThumb(g, rect, state);
        else
                    DrawVerticalThumb(g, rect, state);
    }

    public static void DrawBottomPointingThumb(Graphics g, Rectangle rect, TrackBarThumbState state) {
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawBottomPointingThumb(g, rect, state);
        else
                    DrawVerticalThumb(g, rect, state);
    }

    public static void DrawHorizontalThumb(Graphics g, Rectangle rect, TrackBarThumbState state) {
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawHorizontalThumb(g, rect, state);
        else {
            // Disabled becomes Inactive and Pressed becomes Pushed; Normal and Hot both stay
            // Normal.
            var buttonState = ButtonState.Normal;
            switch (state) {
                case TrackBarThumbState.Disabled:
                    buttonState = ButtonState.Inactive;
                    break;
                case TrackBarThumbState.Pressed:
                    buttonState = ButtonState.Pushed;
                    break;
            }
            // rect is a struct copy, so shrinking it by a pixel changes only this drawing, not the
            // caller's rectangle.
            rect.Height -= 1;
            rect.Width -= 1;
            ControlPaint.DrawButton(g, rect, buttonState);
        }
    }

    public static void DrawVerticalThumb(Graphics g, Rectangle rect, TrackBarThumbState state) {
        if (TrackBarRenderer.IsSupported)
                    TrackBarRenderer.DrawVerticalThumb(g, rect, state);
        else {
            var buttonState = ButtonState.Normal;
            switch (state) {
                case TrackBarThumbState.Disabled:
                    buttonState = ButtonState.Inactive;
                    break;
                case TrackBarThumbState.Pressed:
                    buttonState = ButtonState.Pushed;
                    break;
            }
            rect.Height -= 1;
            rect.Width -= 1;
            ControlPaint.DrawButton(g, rect, buttonState);
        }
    }

    public static void DrawButton(Graphics g, Rectangle rect, Color color, PushButtonState state,
        ArrowDirection direction) {
        // The face is drawn before the arrow so the arrow lands on top of it.
        ButtonRenderer.DrawButton(g, rect, state);
        ButtonRenderer.DrawArrow(g, rect, color, direction);
    }

    public static void DrawTextBox(Graphics g, Rectangle rect) {
        // The window-colored fill comes first so the border is painted over its edges.
        g.FillRectangle(SystemBrushes.Window, rect);
        if (Application.RenderWithVisualStyles) {
            // Only the visual-style border gets the one-pixel shrink; the sunken 3D border in the
            // else branch uses the full rectangle.
            rect.Width -= 1;
            rect.Height -= 1;
            ControlPaint.DrawVisualStyleBorder(g, rect);
        } else
            ControlPaint.DrawBorder3D(g, rect, Border3DStyle.SunkenOuter);
    }
}

/*
 * Replaces the standard tab control's painting with owner drawing. The parent's background shows
 * through, each tab is drawn by TabRenderer, and the page area gets a rounded frame. OnPaint runs
 * in a fixed order: parent background, every tab as unselected, the selected tab again on top,
 * then the page frame and a line joining the selected tab to the page. OnResize, the SizeMode
 * setter and OnFontChanged all call SetItemSize to keep tab sizes in step with font, size mode,
 * alignment and control size. The font is also pushed to the native window by message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Zenvodor.Controls;

[ToolboxBitmap(typeof(System.Windows.Forms.TabControl))]
public class TabControl : System.Windows.Forms.TabControl {
    /// <summary>
    /// Win32 message numbers that OnFontChanged sends to the native tab window.
    /// </summary>
    private const int WM_SETFONT = 48;
    private const int WM_FONTCHANGE = 29;
    /// <summary>
    /// Set while OnResize runs, so a resize raised from inside SetItemSize or base.OnResize returns
    /// at once instead of recursing.
    /// </summary>
    private bool InResize;

    public TabControl() {
        SetStyle(
            ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.SupportsTransparentBackColor |
            ControlStyles.AllPaintingInWmPaint, true);
        // Tab height is the font height plus 4 pixels; the zero width stays until SetItemSize
        // runs.
        ItemSize = new Size(0, Font.Height + 4);
        Padding = new Point(6, 0);
    }

    /// <summary>
    /// The control computes ItemSize and Padding itself, so both are hidden from the designer and
    /// the editor.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public new Size ItemSize {
        get => base.ItemSize;
        set => base.ItemSize = value;
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public new Point Padding {
        get => base.Padding;
        set => base.Padding = value;
    }

    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    private static extern nint SendMessage(nint hWnd, int Msg, nint wParam, nint lParam);

    public new TabSizeMode SizeMode {
        get => base.SizeMode;
        set {
            // Changing the mode must recompute tab widths, because only Fixed mode gets
            // equal-width tabs.
            base.SizeMode = value;
            SetItemSize();
        }
    }

    private void SetItemSize() {
        // In Fixed mode with at least one tab, the strip length minus 3 pixels is split evenly:
        // the height for Left or Right tabs, the width otherwise. A width of 303 with 3 tabs gives
        // (303 - 3) / 3 = 100, and integer division drops any remainder. Other modes, or no tabs,
        // get width 0 while the height is kept.
        ItemSize = SizeMode == TabSizeMode.Fixed && TabCount > 0
            ? base.Alignment switch {
                TabAlignment.Left or TabAlignment.Right => new Size((ClientSize.Height - 3) / TabCount,
                    ItemSize.Height),
                _ => new Size((ClientSize.Width - 3) / TabCount, ItemSize.Height),
            }
            : new Size(0, ItemSize.Height);
    }

    protected override void OnResize(EventArgs e) {
        if (InResize) {
            return;
        }

        InResize = true;
        SetItemSize();
        base.OnResize(e);
        InResize = false;
    }

    protected override void OnPaintBackground(PaintEventArgs e) {
        if (DesignMode) {
            // In the designer a plain gradient is shown instead of the parent's painting.
            using var linearGradientBrush = new LinearGradientBrush(Bounds, SystemColors.Control,
                SystemColors.ControlLight, LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(linearGradientBrush, Bounds);
        } else
            PaintBackground(e.Graphics, ClientRectangle);
    }

    private void PaintBackground(Graphics g, Rectangle rect) {
        if (Parent != null) {
            // The clip rectangle is moved into the parent's coordinates. The transform below
            // shifts by -Location, so the parent's drawing at its own coordinates lands under this
            // control.
            rect.Offset(Location);
            var paintEventArgs = new PaintEventArgs(g, rect);
            // Saving the state lets the finally block undo the transform and the smoothing change
            // even if the parent's paint throws.
            var gstate = g.Save();
            g.SmoothingMode = SmoothingMode.HighSpeed;
            try {
                g.TranslateTransform(-Location.X, -Location.Y);
                InvokePaintBackground(Parent, paintEventArgs);
                InvokePaint(Parent, paintEventArgs);
            } finally {
                g.Restore(gstate);
                rect.Offset(-Location.X, -Location.Y);
            }
        } else
            using (var linearGradientBrush = new LinearGradientBrush(Bounds, SystemColors.Control,
                SystemColors.ControlLight, LinearGradientMode.Vertical)) {
                g.FillRectangle(linearGradientBrush, Bounds);
            }
    }

    protected override void OnPaint(PaintEventArgs e) {
        PaintBackground(e.Graphics, ClientRectangle);
        if (TabCount > 0) {
            // Every tab is drawn unselected first. The selected tab is drawn again afterwards so
            // its enlarged shape covers its neighbours.
            for (var i = 0; i < TabCount; i++)
                PaintTab(e.Graphics, i, false);

            if (SelectedIndex >= 0)
                PaintTab(e.Graphics, SelectedIndex, true);
        }

        PaintTabPage(e.Graphics);
    }

    private void PaintTab(Graphics g, int index, bool selected) {
        var tabRect = GetTabRect(index);
        // A zero-width tab rectangle is widened to 1 pixel and nudged right so the renderer still
        // gets a drawable area.
        if (tabRect.Width == 0) {
            tabRect.Width = 1;
            tabRect.X += 2;
        }

        var state = TabState.Normal;
        if (selected) {
            state = TabState.Selected;
            // The selected tab grows by 1 pixel on each side and is then shifted by alignment. For
            // example, a Top tab at (10, 2, 60, 20) becomes (9, 1, 62, 22) and then (8, 0, 62,
            // 22).
            tabRect.Inflate(1, 1);
            switch (Alignment) {
                case TabAlignment.Bottom:
                    tabRect.Offset(-1, 0);
                    break;
                case TabAlignment.Top:
                case TabAlignment.Left:
                    tabRect.Offset(-1, -1);
                    break;
                case TabAlignment.Right:
                    tabRect.Offset(0, -1);
                    break;
            }
        } else
            switch (Alignment) {
                case TabAlignment.Top or TabAlignment.Bottom:
                    tabRect.Offset(-1, 0);
                    break;
                case TabAlignment.Left:
                    tabRect.Offset(0, -1);
                    break;
                case TabAlignment.Right:
                    tabRect.Offset(-1, -1);
                    break;
            }

        TabRenderer.DrawTab(g, tabRect, TabPages[index].Text, Font, state, Alignment);
    }

    private void PaintTabPage(Graphics g) {
        Rectangle rect;
        if (TabCount > 0) {
            var index = 0;
            // A SelectedIndex of -1 falls back to the first page, so the frame is measured from a
            // page that exists.
            if (SelectedIndex > 0) {
                index = SelectedIndex;
            }

            rect = TabPages[index].Bounds;
            // The page bounds are grown outward by alignment-specific margins so the frame
            // encloses the page rather than sitting on its edge.
            switch (Alignment) {
                case TabAlignment.Top:
                    rect.Inflate(4, 3);
                    rect.Height += 1;
                    break;
                case TabAlignment.Bottom:
                    rect.Inflate(4, 4);
                    rect.Height -= 2;
                    break;
                case TabAlignment.Left:
                    rect.Inflate(2, 4);
                    rect.Width += 2;
                    break;
                case TabAlignment.Right:
                    rect.Inflate(4, 4);
                    rect.Width -= 2;
                    break;
            }
        } else {
            // With no tabs there is no page to measure. The frame is derived from the client area,
            // inset a few pixels and reduced by ItemSize on the tab side.
            rect = ClientRectangle;
            switch (Alignment) {
                case TabAlignment.Top:
                    rect.Inflate(-4, -2);
                    rect.Y += ItemSize.Height;
                    rect.Height -= ItemSize.Height;
                    break;
                case TabAlignment.Bottom:
                    rect.Inflate(-4, -2);
                    rect.Height -= ItemSize.Height;
                    break;
                case TabAlignment.Left:
                    rect.Inflate(-2, -4);
                    rect.X += ItemSize.Width;
                    rect.Width -= ItemSize.Width;
                    break;
                case TabAlignment.Right:
                    rect.Inflate(-4, -2);
                    rect.Width -= ItemSize.Width;
                    break;
            }
        }

        // GDI+ strokes a path on its right and bottom coordinates, so the rectangle is trimmed one
        // pixel to keep the outline inside the original area.
        rect.Height -= 1;
        rect.Width -= 1;
        RectangleCorners corners;
        RectangleCorners freeCorner;
        // corners names the corners on the side away from the tab strip. freeCorner is the
        // strip-side corner at the far end of the tab row and is added only in Normal mode.
        switch (Alignment) {
            case TabAlignment.Left:
                corners = RectangleCorners.Right;
                freeCorner = RectangleCorners.BottomLeft;
                break;
            case TabAlignment.Right:
                corners = RectangleCorners.Left;
                freeCorner = RectangleCorners.BottomRight;
                break;
            case TabAlignment.Bottom:
                corners = RectangleCorners.Top;
                freeCorner = RectangleCorners.BottomRight;
                break;
            default:
                corners = RectangleCorners.Bottom;
                freeCorner = RectangleCorners.TopRight;
                break;
        }

        if (SizeMode == TabSizeMode.Normal) {
            corners |= freeCorner;
        }

        g.SmoothingMode = SmoothingMode.HighQuality;
        // The path is filled before it is outlined so the outline stays visible.
        using (var graphicsPath = RoundedRectangle.Create(rect, 3, corners)) {
            g.FillPath(SystemBrushes.Control, graphicsPath);
            g.DrawPath(SystemPens.ControlDarkDark, graphicsPath);
        }

        // A control-colored line is drawn over the frame outline along the selected tab's
        // page-facing edge, so the tab and page read as one shape. A Top tab with Left 10, Right
        // 70 and Bottom 22 gets a line from (9, 21) to (69, 21). An alignment value outside the
        // four cases returns without a line.
        if (SelectedIndex >= 0) {
            rect = GetTabRect(SelectedIndex);
            Point start, end;
            switch (Alignment) {
                default:
                    return;
                case TabAlignment.Left:
                    start = new Point(rect.Right, rect.Top - 1);
                    end = new Point(rect.Right, rect.Bottom - 1);
                    break;
                case TabAlignment.Right:
                    start = new Point(rect.Left - 1, rect.Top - 1);
                    end = new Point(rect.Left - 1, rect.Bottom - 1);
                    break;
                case TabAlignment.Top:
                    start = new Point(rect.Left - 1, rect.Bottom - 1);
                    end = new Point(rect.Right - 1, rect.Bottom - 1);
                    break;
                case TabAlignment.Bottom:
                    start = new Point(rect.Left - 1, rect.Top - 1);
                    end = new Point(rect.Right - 1, rect.Top - 1);
                    break;
            }

            g.DrawLine(SystemPens.Control, start, end);
        }
    }

    protected override void OnCreateControl() {
        base.OnCreateControl();
        // Calling the font handler once the control exists pushes the font to the native window
        // and sizes the tabs, even if the font never changed.
        OnFontChanged(EventArgs.Empty);
    }

    protected override void OnFontChanged(EventArgs e) {
        base.OnFontChanged(e);
        // Reading Handle creates the window if it does not exist yet. WM_SETFONT passes a GDI font
        // handle, and its nonzero lParam asks for a redraw; WM_FONTCHANGE and UpdateStyles follow.
        var hfont = Font.ToHfont();
        _ = SendMessage(Handle, WM_SETFONT, hfont, new IntPtr(-1));
        _ = SendMessage(Handle, WM_FONTCHANGE, IntPtr.Zero, IntPtr.Zero);
        UpdateStyles();
        // The height is reset from the new font before SetItemSize, which keeps that height and
        // only chooses the width.
        ItemSize = new Size(0, Font.Height + 4);
        SetItemSize();
    }
}

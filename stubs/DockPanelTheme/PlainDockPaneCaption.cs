// Stand-in for the missing DockPanelSuite theme package: the caption of a tool window pane with its
// text and a close glyph.
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    /// <summary>
    /// Draws only the caption text and a close glyph; the captions of the stock DockPanelSuite
    /// themes also carry auto-hide and options buttons.
    /// </summary>
    internal class PlainDockPaneCaption : DockPaneCaptionBase
    {
        private const int TextPadding = 4;
        private const int CloseSize = 14;

        private bool closePressed;

        public PlainDockPaneCaption(DockPane pane)
            : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        private Font TextFont
        {
            get { return SkinPainter.FontOr(SkinPainter.StripSkinOf(DockPane.DockPanel).TextFont); }
        }

        private bool HasCloseGlyph
        {
            get { return DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButtonVisible; }
        }

        private Rectangle CloseBounds
        {
            get { return new Rectangle(ClientSize.Width - TextPadding - CloseSize, (ClientSize.Height - CloseSize) / 2, CloseSize, CloseSize); }
        }

        protected override int MeasureHeight()
        {
            return System.Math.Max(TextFont.Height, CloseSize) + 2 * TextPadding;
        }

        protected override void OnRefreshChanges()
        {
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            closePressed = e.Button == MouseButtons.Left && HasCloseGlyph && CloseBounds.Contains(e.Location);
            if (closePressed)
            {
                // A press on the close glyph does not start a drag.
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bool pressed = closePressed;
            closePressed = false;
            if (pressed && e.Button == MouseButtons.Left && HasCloseGlyph && CloseBounds.Contains(e.Location))
            {
                DockPane.CloseActiveContent();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DockPaneStripToolWindowGradient skin = SkinPainter.StripSkinOf(DockPane.DockPanel).ToolWindowGradient;
            TabGradient gradient = skin == null ? null : (DockPane.IsActivated ? skin.ActiveCaptionGradient : skin.InactiveCaptionGradient);
            SkinPainter.Fill(e.Graphics, ClientRectangle, gradient, DockPane.IsActivated ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);

            Color textColor = SkinPainter.TextColor(gradient);
            Rectangle text = new Rectangle(TextPadding, 0, ClientSize.Width - 2 * TextPadding, ClientSize.Height);
            if (HasCloseGlyph)
            {
                text.Width -= CloseSize + TextPadding;
                SkinPainter.DrawCross(e.Graphics, CloseBounds, textColor);
            }
            SkinPainter.DrawText(e.Graphics, DockPane.CaptionText, TextFont, text, textColor, false);
        }
    }
}

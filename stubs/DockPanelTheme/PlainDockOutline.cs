// Stand-in for the missing DockPanelSuite theme package: shows where a dragged pane or content would dock.
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    internal class PlainDockOutline : DockOutlineBase
    {
        private readonly DragForm form = new DragForm();

        public PlainDockOutline()
        {
            form.BackColor = SystemColors.Highlight;
            form.Opacity = 0.4;
        }

        protected override void OnShow()
        {
            Rectangle bounds = CalculateBounds();
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                form.Hide();
                return;
            }
            form.Bounds = bounds;
            if (!form.Visible)
            {
                form.Show(false);
            }
        }

        protected override void OnClose()
        {
            form.Close();
        }

        private Rectangle CalculateBounds()
        {
            DockPane pane = DockTo as DockPane;
            if (pane != null)
            {
                return Part(pane.RectangleToScreen(pane.DisplayingRectangle), Dock, 2);
            }
            DockPanel panel = DockTo as DockPanel;
            if (panel != null)
            {
                return Part(panel.RectangleToScreen(FlagFullEdge ? panel.DockArea : panel.DocumentWindowBounds), Dock, 4);
            }
            return FloatWindowBounds;
        }

        private static Rectangle Part(Rectangle area, DockStyle dock, int divisor)
        {
            switch (dock)
            {
                case DockStyle.Left:
                    return new Rectangle(area.X, area.Y, area.Width / divisor, area.Height);
                case DockStyle.Right:
                    return new Rectangle(area.Right - area.Width / divisor, area.Y, area.Width / divisor, area.Height);
                case DockStyle.Top:
                    return new Rectangle(area.X, area.Y, area.Width, area.Height / divisor);
                case DockStyle.Bottom:
                    return new Rectangle(area.X, area.Bottom - area.Height / divisor, area.Width, area.Height / divisor);
                case DockStyle.Fill:
                    return area;
                default:
                    return Rectangle.Empty;
            }
        }
    }
}

// Stand-in for the missing DockPanelSuite theme package: drag target at an edge (or the centre) of the
// DockPanel while a pane is dragged.
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    internal class PlainPanelIndicator : Control, DockPanel.IPanelIndicator
    {
        private const int IndicatorSize = 32;

        private readonly DockStyle dockStyle;
        private DockStyle status = DockStyle.None;

        public PlainPanelIndicator(DockStyle dockStyle)
        {
            this.dockStyle = dockStyle;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Size = new Size(IndicatorSize, IndicatorSize);
            Visible = false;
        }

        public DockStyle Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    Invalidate();
                }
            }
        }

        public DockStyle HitTest(Point pt)
        {
            return Visible && ClientRectangle.Contains(PointToClient(pt)) ? dockStyle : DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SkinPainter.DrawIndicator(e.Graphics, ClientRectangle, dockStyle, status == dockStyle);
        }
    }
}

// Stand-in for the missing DockPanelSuite theme package: the cross of five drag targets shown over a
// pane while another pane is dragged.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockPanelTheme
{
    internal class PlainPaneIndicator : Control, DockPanel.IPaneIndicator
    {
        private const int Cell = 32;

        private static readonly DockStyle[] Targets =
        {
            DockStyle.Top, DockStyle.Left, DockStyle.Fill, DockStyle.Right, DockStyle.Bottom
        };

        private DockStyle status = DockStyle.None;

        public PlainPaneIndicator()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Size = new Size(3 * Cell, 3 * Cell);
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

        public GraphicsPath DisplayingGraphicsPath
        {
            get
            {
                GraphicsPath path = new GraphicsPath();
                foreach (DockStyle target in Targets)
                {
                    path.AddRectangle(CellBounds(target));
                }
                return path;
            }
        }

        private static Rectangle CellBounds(DockStyle target)
        {
            switch (target)
            {
                case DockStyle.Top:
                    return new Rectangle(Cell, 0, Cell, Cell);
                case DockStyle.Left:
                    return new Rectangle(0, Cell, Cell, Cell);
                case DockStyle.Right:
                    return new Rectangle(2 * Cell, Cell, Cell, Cell);
                case DockStyle.Bottom:
                    return new Rectangle(Cell, 2 * Cell, Cell, Cell);
                default:
                    return new Rectangle(Cell, Cell, Cell, Cell);
            }
        }

        public DockStyle HitTest(Point pt)
        {
            if (!Visible)
            {
                return DockStyle.None;
            }
            Point point = PointToClient(pt);
            foreach (DockStyle target in Targets)
            {
                if (CellBounds(target).Contains(point))
                {
                    return target;
                }
            }
            return DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (DockStyle target in Targets)
            {
                SkinPainter.DrawIndicator(e.Graphics, CellBounds(target), target, status == target);
            }
        }
    }
}

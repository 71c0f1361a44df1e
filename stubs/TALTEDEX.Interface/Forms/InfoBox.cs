// Stand-in for the host framework's interface library: its message box with up to three lines,
// an icon and OK / OK+Cancel / no buttons (a "please wait" box the caller shows and closes).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALTEDEX.Interface.Forms
{
    public class InfoBox : Form
    {
        public enum InfoBoxButtons
        {
            OK,
            OKCancel,
            None
        }

        public enum InfoBoxIcons
        {
            NoSymbol,
            Information,
            Exclamation,
            Error
        }

        public InfoBox(string title, string line1, string line2, string line3, InfoBoxButtons buttons, InfoBoxIcons icon)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AutoScaleMode = AutoScaleMode.Font;

            int left = 12;
            Icon symbol = IconOf(icon);
            if (symbol != null)
            {
                PictureBox picture = new PictureBox();
                picture.Image = symbol.ToBitmap();
                picture.SizeMode = PictureBoxSizeMode.AutoSize;
                picture.Location = new Point(12, 16);
                Controls.Add(picture);
                left = 12 + 32 + 12;
            }

            int top = 16;
            int width = 200;
            foreach (string line in new[] { line1, line2, line3 })
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Text = line ?? string.Empty;
                label.Location = new Point(left, top);
                Controls.Add(label);
                width = Math.Max(width, left + label.PreferredWidth + 12);
                top += 22;
            }

            int height = Math.Max(top, 16 + 32) + 12;

            if (buttons != InfoBoxButtons.None)
            {
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.Size = new Size(80, 26);
                Controls.Add(ok);
                AcceptButton = ok;

                Button cancel = null;
                if (buttons == InfoBoxButtons.OKCancel)
                {
                    cancel = new Button();
                    cancel.Text = "Cancel";
                    cancel.DialogResult = DialogResult.Cancel;
                    cancel.Size = new Size(80, 26);
                    Controls.Add(cancel);
                    CancelButton = cancel;
                }
                else
                {
                    CancelButton = ok;
                }

                int buttonsWidth = cancel != null ? 80 + 8 + 80 : 80;
                width = Math.Max(width, buttonsWidth + 24);
                int x = width - 12 - buttonsWidth;
                ok.Location = new Point(x, height);
                if (cancel != null) cancel.Location = new Point(x + 88, height);
                height += 26 + 12;
            }

            ClientSize = new Size(width, height);
        }

        // Modal; returns the button pressed
        public static DialogResult Show(string title, string line1, string line2, string line3, InfoBoxButtons buttons, InfoBoxIcons icon)
        {
            using (InfoBox box = new InfoBox(title, line1, line2, line3, buttons, icon))
            {
                return box.ShowDialog();
            }
        }

        static Icon IconOf(InfoBoxIcons icon)
        {
            switch (icon)
            {
                case InfoBoxIcons.Information: return SystemIcons.Information;
                case InfoBoxIcons.Exclamation: return SystemIcons.Exclamation;
                case InfoBoxIcons.Error: return SystemIcons.Error;
                default: return null;
            }
        }
    }
}

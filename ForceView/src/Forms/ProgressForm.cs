using System.Drawing;
using System.Windows.Forms;

namespace ForceView.Forms
{
    /// <summary>
    /// Modeless progress of a long read: a bar, a status line and a Cancel button whose Click
    /// the caller handles.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly ProgressBar _bar = new ProgressBar { Location = new Point(12, 12), Size = new Size(300, 23) };
        private readonly Label _lblStatus = new Label { Location = new Point(12, 44), Size = new Size(300, 20) };

        public ProgressForm()
        {
            CancelButton = new Button { Location = new Point(237, 70), Text = Program.RM.GetString("CP_Cancel") };
            Controls.AddRange(new Control[] { _bar, _lblStatus, CancelButton });
            ClientSize = new Size(324, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "ForceView";
        }

        public new Button CancelButton { get; private set; }

        public string StatusMessage
        {
            set { _lblStatus.Text = value; }
        }

        /// <summary>Percent, 0 to 100.</summary>
        public int Progress
        {
            set { _bar.Value = value; }
        }
    }
}

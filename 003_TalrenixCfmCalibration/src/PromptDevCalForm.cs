using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Calibration
{
    /// <summary>Asks the reading of the reference device for a calibration sample.</summary>
    public class PromptDevCalForm : Form
    {
        private readonly NumericUpDown _numValue = new NumericUpDown { Location = new Point(12, 36), Width = 150, Maximum = 100000, DecimalPlaces = 2 };

        public PromptDevCalForm(int row)
        {
            var ok = new Button { Text = CfmOps.RM.GetString("RD_OK"), DialogResult = DialogResult.OK, Location = new Point(12, 70) };
            var cancel = new Button { Text = CfmOps.RM.GetString("CP_Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(93, 70) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = string.Format(CfmOps.RM.GetString("Cal_DeviceReading"), row + 1), Location = new Point(12, 12), AutoSize = true },
                _numValue,
                ok,
                cancel,
            });
            Text = CfmOps.RM.GetString("Cal_Calibration");
            ClientSize = new Size(280, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public double DeviceValue
        {
            get { return (double)_numValue.Value; }
        }
    }
}

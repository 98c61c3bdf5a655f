using System;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Calibration
{
    /// <summary>Asks the date the new calibration expires, a year from today unless changed.</summary>
    public class ExpiryDateForm : Form
    {
        private readonly DateTimePicker _dtpExpiry = new DateTimePicker { Location = new Point(12, 36), Width = 200, Format = DateTimePickerFormat.Short, MinDate = DateTime.Today, Value = DateTime.Today.AddYears(1) };

        public ExpiryDateForm()
        {
            var ok = new Button { Text = CfmOps.RM.GetString("RD_OK"), DialogResult = DialogResult.OK, Location = new Point(12, 70) };
            var cancel = new Button { Text = CfmOps.RM.GetString("CP_Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(93, 70) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = CfmOps.RM.GetString("Cal_ExpiryDate"), Location = new Point(12, 12), AutoSize = true },
                _dtpExpiry,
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

        public int DaysToExpire
        {
            get { return (_dtpExpiry.Value.Date - DateTime.Today).Days; }
        }
    }
}

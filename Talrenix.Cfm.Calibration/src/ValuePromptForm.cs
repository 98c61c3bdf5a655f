/*
 * Base dialog for the calibration prompts. A subclass passes the label text and an input control
 * it has already set up; the constructor lays them out with OK and Cancel buttons, and the
 * subclass reads its typed value back through Input once the dialog returns OK.
 */
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Calibration
{
    /// <summary>A calibration dialog that asks one value: a label above its input, OK and Cancel.</summary>
    public class ValuePromptForm<T> : Form where T : Control
    {
        protected readonly T Input;

        protected ValuePromptForm(string label, T input)
        {
            // Input is placed at this point whatever T is, so any location the subclass set is
            // replaced, while its other settings are kept.
            Input = input;
            Input.Location = new Point(12, 36);
            var ok = new Button { Text = CfmOps.RM.GetString("RD_OK"), DialogResult = DialogResult.OK, Location = new Point(12, 70) };
            var cancel = new Button { Text = CfmOps.RM.GetString("CP_Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(93, 70) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = label, Location = new Point(12, 12), AutoSize = true },
                Input,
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
    }
}

using System;
using System.Windows.Forms;
using Talrenix.Cfm.Calibration;
using Talrenix.Cfm.Library;

namespace ForceView
{
    public partial class MainForm
    {
        private ToolStripMenuItem _mCalibration;

        partial void InitializeCalibrationCommands()
        {
            _mCalibration = new ToolStripMenuItem(Program.RM.GetString("Cal_Calibration") + "...", null, OnCalibration);
            _mDevice.DropDownItems.Add(_mCalibration);
        }

        /// <summary>
        /// Opens the calibration of the active device window's device for the calibrate account;
        /// another user is asked to sign in as it first.
        /// </summary>
        private void OnCalibration(object sender, EventArgs e)
        {
            DeviceForm form = ActiveDeviceForm;
            if (form == null)
            {
                return;
            }
            if (Program.User.Username != CfmUser.CalibUsername)
            {
                Program.SignIn();
                if (Program.User.Username != CfmUser.CalibUsername)
                {
                    return;
                }
            }
            using (var calib = new CalibInfoForm(form.CurrentModel))
            {
                calib.ShowDialog();
            }
        }
    }
}

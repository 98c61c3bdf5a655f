using System.Windows.Forms;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Calibration
{
    /// <summary>Asks the reading of the reference device for a calibration sample.</summary>
    public class PromptDevCalForm : ValuePromptForm<NumericUpDown>
    {
        public PromptDevCalForm(int row)
            : base(string.Format(CfmOps.RM.GetString("Cal_DeviceReading"), row + 1),
                new NumericUpDown { Width = 150, Maximum = 100000, DecimalPlaces = 2 })
        {
        }

        public double DeviceValue
        {
            get { return (double)Input.Value; }
        }
    }
}

using System;
using System.Windows.Forms;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Calibration
{
    /// <summary>Asks the date the new calibration expires, a year from today unless changed.</summary>
    public class ExpiryDateForm : ValuePromptForm<DateTimePicker>
    {
        public ExpiryDateForm()
            : base(CfmOps.RM.GetString("Cal_ExpiryDate"),
                new DateTimePicker { Width = 200, Format = DateTimePickerFormat.Short, MinDate = DateTime.Today, Value = DateTime.Today.AddYears(1) })
        {
        }

        public int DaysToExpire
        {
            get { return (Input.Value.Date - DateTime.Today).Days; }
        }
    }
}

// Stand-in for the maker's Talrenix.Shared library: a dialog that asks for the units of a log's
// force readings.
using System.Drawing;
using System.Windows.Forms;

namespace Talrenix.Shared
{
    public class FormUnitsSel : Form
    {
        private readonly ComboBox _cbUnits = new ComboBox();

        public FormUnitsSel()
        {
            Text = "Sensor Units";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(220, 80);
            var label = new Label { Text = "Units", Location = new Point(12, 15), AutoSize = true };
            _cbUnits.DropDownStyle = ComboBoxStyle.DropDownList;
            _cbUnits.Items.AddRange(new object[] { "LB", "KG", "uStrn", "N" });
            _cbUnits.SelectedIndex = 0;
            _cbUnits.SetBounds(60, 12, 148, 23);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(40, 44, 80, 26) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(128, 44, 80, 26) };
            Controls.AddRange(new Control[] { label, _cbUnits, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The chosen units: LB, KG, uStrn or N.</summary>
        public string Units
        {
            get { return (string)_cbUnits.SelectedItem; }
        }
    }
}

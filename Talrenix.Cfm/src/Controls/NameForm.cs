/*
 * A small dialog that shows an editable name, with caller-supplied images on its OK and Cancel
 * buttons and captions taken from the resources. TheName reads the text box as it currently
 * stands.
 */
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Controls
{
	public partial class NameForm : Form
	{
		public NameForm(string name, Image ok, Image close)
		{
			InitializeComponent();
            _txtName.Text = name;
            _btnOK.Image = ok;
            _btnClose.Image = close;
            _btnOK.Text = CfmOps.RM.GetString("RD_OK");
            _btnClose.Text = CfmOps.RM.GetString("CP_Cancel");
		}

		public string TheName
		{
			get { return _txtName.Text; }
		}
	}
}

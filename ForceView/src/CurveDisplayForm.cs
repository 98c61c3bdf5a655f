/*
 * Builds the curve display settings dialog and pairs it with a single CurveSettingsController,
 * which callers reach through Controller.
 */
using System.Windows.Forms;
using Talrenix.Cfm.Controls;

namespace ForceView
{
    public partial class CurveDisplayForm : Form
    {
        private CurveSettingsController _c;
        public CurveSettingsController Controller
        {
            get { return _c; }
        }

        public CurveDisplayForm()
        {
            InitializeComponent();
            // Created after InitializeComponent, so the controller receives a form whose controls
            // already exist.
            _c = new CurveSettingsController(this);
        }
    }
}

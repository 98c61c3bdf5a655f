/*
 * Builds the CSV export dialog and pairs it with a single ExportCsvController, which callers reach
 * through Controller.
 */
using System.Windows.Forms;
using Talrenix.Cfm.Controls;

namespace ForceView
{
    public partial class ExportCsvForm : Form
    {
        private ExportCsvController _c;
        public ExportCsvController Controller
        {
            get { return _c; }
        }

        public ExportCsvForm()
        {
            InitializeComponent();
            // Created after InitializeComponent, so the controller receives a form whose controls
            // already exist.
            _c = new ExportCsvController(this);
        }
    }
}

using System.Windows.Forms;

namespace ForceView.Settings
{
    /// <summary>
    /// User control for defining the settings used 
    /// for signature capture of a waveform.
    /// </summary>
    public partial class SignatureCaptureControl : UserControl, Talrenix.Cfm.Controller.IController
    {
        private Talrenix.Cfm.Controller.SignatureCaptureController _c;
        /// <summary>
        /// Returns the controller made in the constructor, typed as ControllerBase.
        /// </summary>
        public Talrenix.Cfm.Controller.ControllerBase Controller { get { return _c; } }
        /// <summary>
        /// Default constructor.  Builds the controls via
        /// InitializeComponent and creates the controller.
        /// </summary>
        public SignatureCaptureControl()
        {
            InitializeComponent();
            // Created after InitializeComponent so the controller receives this control with all
            // its child controls already built.
            _c = new Talrenix.Cfm.Controller.SignatureCaptureController(this);
        }
    }
}

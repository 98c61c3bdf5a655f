/*
 * Hosts the channel settings controls and exposes a ChannelSettingsController built around this
 * control through the IController interface.
 */
using System.Windows.Forms;
using Talrenix.Cfm.Controller;

namespace ForceView.Settings
{
    public partial class ChannelSettingsControl : UserControl, IController
    {
        // The settings controller
        public ChannelSettingsController _c;

        public ControllerBase Controller
        {
            get { return _c; }
        }

        public ChannelSettingsControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the child controls already exist when the
            // controller is given this control.
            _c = new ChannelSettingsController(this);
        }
    }
}

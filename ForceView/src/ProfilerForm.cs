/*
 * Builds a device's profile monitor window in code, then hands it to a ProfilerController for the
 * given channel, along with the icon set and a resource counter. A monitor group sits on the left
 * and a folder group on the right. The form owns the icons and the counter and disposes both with
 * itself. It refuses to close while the counter's zero-wait check fails.
 */
using System.Drawing;
using System.Windows.Forms;
using ForceView.Properties;
using Talrenix.Cfm.Controller;
using Talrenix.Cfm.Library;
using Talrenix.Utilities;

namespace ForceView
{
    /// <summary>
    /// The profile monitor of a device: the controls ProfilerController binds by name. It stays
    /// open while the controller reads or writes the device's profile table.
    /// </summary>
    public class ProfilerForm : Form
    {
        private readonly Label _lblDragDrop = new Label { Location = new Point(316, 8), AutoSize = true };
        private readonly ProgressBar _progress = new ProgressBar { Width = 270 };
        private readonly ToolStrip _toolstrip = new ToolStrip { Dock = DockStyle.Fill, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow, AllowDrop = true };
        private readonly ListBox _lstdir = new ListBox { Size = new Size(300, 450), FormattingEnabled = true };
        private readonly TextBox _txtdir = new TextBox { Width = 215, ReadOnly = true };
        private readonly Button _btnClose = new Button { Location = new Point(557, 556) };
        private readonly Button _btnBrowse = new Button();
        private readonly Button _btnReadProfiles = new Button { Width = 130 };
        private readonly Button _btnWriteProfiles = new Button { Width = 130 };
        private readonly GroupBox _grpMonitorProfiles = new GroupBox { Bounds = new Rectangle(8, 30, 300, 520) };
        private readonly GroupBox _grpFolderProfiles = new GroupBox();
        private readonly ToolStripButton _tsSaveList = new ToolStripButton(Resources.table_save);
        private readonly ToolStripButton _tsLoadList = new ToolStripButton(Resources.folder);
        /// <summary>
        /// The controller gets this counter, and OnFormClosing asks it, without waiting, whether
        /// the window may close.
        /// </summary>
        private readonly ResourceCounter _counter = new ResourceCounter();
        /// <summary>
        /// These icons go to the controller, but the form owns them and disposes them with itself;
        /// Clear and CloseButton share the same cross image.
        /// </summary>
        private readonly ProfilerController.ImageHolder _imageHolder = new ProfilerController.ImageHolder
        {
            Save = Resources.table_save,
            Replace = Resources.arrow_refresh,
            Clear = Resources.cross,
            EditName = Resources.comment_edit,
            Folder = Resources.folder,
            OKButton = Resources.tick,
            CloseButton = Resources.cross,
        };

        public ProfilerForm(CfmDeviceModel model, ushort channel)
        {
            // The Fill toolstrip is added before the bottom-docked button panel, and WinForms
            // docks from the end of the collection. So the panel takes its 64 pixels at the bottom
            // first, and the toolstrip fills what is left above it.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64 };
            buttons.Controls.AddRange(new Control[] { _btnReadProfiles, _btnWriteProfiles, _progress });
            var lists = new ToolStrip();
            lists.Items.AddRange(new ToolStripItem[] { _tsLoadList, _tsSaveList });
            _grpMonitorProfiles.Controls.AddRange(new Control[] { _toolstrip, buttons, lists });
            // The folder group gets the same flowing layout as the realtime window's groups: it
            // sits at x 316, y 30, 316 by 520, beside the 300-wide monitor group at x 8. The
            // drag-and-drop label sits at y 8 above it.
            Controls.AddRange(new Control[]
            {
                _grpMonitorProfiles,
                _lblDragDrop,
                RealtimeForm.Group(_grpFolderProfiles, 316, 30, 316, 520, _txtdir, _btnBrowse, _lstdir),
                _btnClose,
            });
            _btnClose.Click += delegate { Close(); };
            ClientSize = new Size(640, 586);
            StartPosition = FormStartPosition.CenterScreen;
            // The controller reads the profile table at once on a thread that invokes on this window.
            CreateHandle();
            // The controller is created last, once every control is in its group and the window
            // handle exists.
            new ProfilerController(this, model, _imageHolder, _counter, channel);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // WaitOne with a zero timeout answers at once, and a false answer cancels the close,
            // so the window stays open until the counter signals.
            e.Cancel = !_counter.WaitOne(0);
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The icons and the counter are released only on a real Dispose, not from a
                // finalizer; the child controls are disposed by base.Dispose.
                _imageHolder.Dispose();
                _counter.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

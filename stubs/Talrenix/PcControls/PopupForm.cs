// Stand-in for the maker's Talrenix.PcControls library: the window of a popup control, switching
// between the normal and the other geometry of its settings.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrenix.PcControls
{
    public class PopupForm : Form
    {
        private readonly IPopupControl _control;
        private readonly IPopupSettings _settings;
        private Point _placed;
        private bool _shown;

        public PopupForm(IPopupControl control, IPopupSettings settings, EventHandler expanded)
        {
            _control = control;
            _settings = settings;
            Size = settings.PopupSize;
            Opacity = settings.PopupOpacity / 100;
            control.ButtonsVisible = settings.ShowButtons;
            control.Control.Dock = DockStyle.Fill;
            Controls.Add(control.Control);
            control.OtherSizeChanged += OnOtherSizeChanged;
            control.Expanded += expanded;
        }

        public IPopupControl PopupControl
        {
            get { return _control; }
        }

        public IPopupSettings PopupSettings
        {
            get { return _settings; }
        }

        /// <summary>False puts the window back where the program placed it whenever it is moved otherwise.</summary>
        public bool CanMove { get; set; }

        /// <summary>Closes the window; save first stores its geometry as the one of the size it shows.</summary>
        public void Terminate(bool save)
        {
            if (save)
                StoreGeometry(_control.IsOtherSize);
            Close();
        }

        protected override void OnShown(EventArgs e)
        {
            _placed = Location;
            _shown = true;
            base.OnShown(e);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            _placed = new Point(x, y);
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnMove(EventArgs e)
        {
            if (_shown && !CanMove && Location != _placed)
                Location = _placed;
            base.OnMove(e);
        }

        private void OnOtherSizeChanged(object sender, EventArgs e)
        {
            bool other = _control.IsOtherSize;
            StoreGeometry(!other);
            Point location = other ? _settings.PopupLocation2 : _settings.PopupLocation;
            Size = other ? _settings.PopupSize2 : _settings.PopupSize;
            if (location != Point.Empty)
                Location = location;
        }

        private void StoreGeometry(bool other)
        {
            if (other)
            {
                _settings.PopupSize2 = Size;
                _settings.PopupLocation2 = Location;
            }
            else
            {
                _settings.PopupSize = Size;
                _settings.PopupLocation = Location;
            }
        }
    }
}

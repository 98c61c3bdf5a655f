// Stand-in for the maker's Talrenix.Communications library: the dialog that asks for the IP address
// and port of a device on Ethernet.
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace Talrenix.Communications
{
    public class TcpIPControl : Form
    {
        private readonly TextBox _txtAddress = new TextBox { Location = new Point(90, 12), Width = 150 };
        private readonly TextBox _txtPort = new TextBox { Location = new Point(90, 42), Width = 70 };

        public TcpIPControl()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(84, 78) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(165, 78) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "IP address", Location = new Point(12, 15), AutoSize = true },
                _txtAddress,
                new Label { Text = "Port", Location = new Point(12, 45), AutoSize = true },
                _txtPort,
                ok,
                cancel,
            });
            Text = "Ethernet";
            ClientSize = new Size(252, 112);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>A TCP connection to the address and port entered; null when cancelled or when they do not parse.</summary>
        public ConnectEventArgs ConnectionArgs
        {
            get
            {
                IPAddress address;
                int port;
                if (DialogResult != DialogResult.OK
                    || !IPAddress.TryParse(_txtAddress.Text.Trim(), out address)
                    || !int.TryParse(_txtPort.Text.Trim(), out port))
                    return null;
                return new ConnectEventArgs(ConnectionType.Tcp, new ConnectionInfo(address, port), true);
            }
        }
    }
}

// Stand-in for the maker's Talrenix.Communications library: the "Raw Data Tracker", a running dump
// of the bytes a connection sends and receives.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Talrenix.Communications
{
    public class DataTracker : UserControl
    {
        private const int BytesPerLine = 16;
        private readonly Connection _connection;
        private readonly TextBox _text = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            WordWrap = false,
            ScrollBars = ScrollBars.Both,
            Dock = DockStyle.Fill,
            Font = new Font(FontFamily.GenericMonospace, 9f),
        };

        /// <summary>Shows the traffic of the connection from now on; a null connection shows nothing.</summary>
        public DataTracker(Connection connection)
        {
            _connection = connection;
            Controls.Add(_text);
            if (_connection != null)
            {
                _connection.RawDataReceived += OnRawDataReceived;
                _connection.RawDataSent += OnRawDataSent;
            }
        }

        private void OnRawDataReceived(object sender, BufferEventArgs e)
        {
            Add("RX", e);
        }

        private void OnRawDataSent(object sender, BufferEventArgs e)
        {
            Add("TX", e);
        }

        /// <summary>One line per 16 bytes: time and direction, the bytes in hex, then as text.</summary>
        private void Add(string direction, BufferEventArgs e)
        {
            var sb = new StringBuilder();
            string head = string.Format("{0:HH:mm:ss.fff} {1} ", DateTime.Now, direction);
            for (int line = 0; line < e.Count; line += BytesPerLine)
            {
                sb.Append(line == 0 ? head : new string(' ', head.Length));
                var text = new StringBuilder();
                for (int i = line; i < line + BytesPerLine; ++i)
                {
                    if (i < e.Count)
                    {
                        byte b = e.Bytes[e.Offset + i];
                        sb.Append(b.ToString("X2")).Append(' ');
                        text.Append(b >= 0x20 && b < 0x7F ? (char)b : '.');
                    }
                    else
                        sb.Append("   ");
                }
                sb.Append(' ').Append(text).Append(Environment.NewLine);
            }
            try
            {
                // Raised on the connection's threads.
                BeginInvoke((MethodInvoker)(() => _text.AppendText(sb.ToString())));
            }
            catch (InvalidOperationException)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _connection != null)
            {
                _connection.RawDataReceived -= OnRawDataReceived;
                _connection.RawDataSent -= OnRawDataSent;
            }
            base.Dispose(disposing);
        }
    }
}

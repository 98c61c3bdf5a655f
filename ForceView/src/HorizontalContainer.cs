using System.Windows.Forms;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Library;

namespace ForceView
{
    /// <summary>
    /// A channel's tile in the device window's tiled view (up to three channels): its name, then
    /// its curve image and trends side by side. The channel's page takes them back with
    /// ChannelControl.RestoreParentControls.
    /// </summary>
    public class HorizontalContainer : UserControl
    {
        private readonly CfmChannel _channel;

        public HorizontalContainer(CfmChannel channel)
        {
            _channel = channel;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 + channel.Trends.Count, RowCount = 1, Margin = Padding.Empty };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            channel.CurveImage.Dock = DockStyle.Fill;
            table.Controls.Add(channel.CurveImage, 0, 0);
            for (int t = 0; t < channel.Trends.Count; t++)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F / channel.Trends.Count));
                channel.Trends[t].Dock = DockStyle.Fill;
                table.Controls.Add(channel.Trends[t], t + 1, 0);
            }
            Controls.Add(table);
            Controls.Add(new Label { Text = Program.NameOf(channel), Dock = DockStyle.Top, AutoSize = true });
            Margin = Padding.Empty;
        }

        public CurveImage CurveImage
        {
            get { return _channel.CurveImage; }
        }
    }
}

/*
 * Builds the Monitor submenu under Tools and opens its three windows for the active device
 * window's current device and channel. The realtime and profiler windows each need their own
 * privilege. The hardware window is assembled here around a BaseHardwareControl. All three are
 * shown modeless and owned by the main window.
 */
using System;
using System.Windows.Forms;
using Talrenix.Cfm.Controls;
using Talrenix.Utilities;

namespace ForceView
{
    public partial class MainForm
    {
        partial void InitializeMonitorCommands()
        {
            // Its caption is a literal, while its items' captions come from the string table.
            var monitor = new ToolStripMenuItem("&Monitor");
            monitor.DropDownItems.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem(Program.RM.GetString("MDI_MonitorRealtime") + "...", null, OnMonitorRealtime),
                new ToolStripMenuItem(Program.RM.GetString("MDI_MonitorProfiler") + "...", null, OnMonitorProfiler),
                new ToolStripMenuItem(Program.RM.GetString("MDI_Hardware") + "...", null, OnMonitorHardware),
            });
            _mTools.DropDownItems.Add(monitor);
        }

        /// <summary>The realtime monitor of the active device window's channel.</summary>
        private void OnMonitorRealtime(object sender, EventArgs e)
        {
            DeviceForm form = ActiveDeviceForm;
            // The null test comes first, so with no device window no authorization is asked for.
            if (form != null && Program.CheckAuthorization(Program.User.Realtime))
            {
                new RealtimeForm(form.CurrentModel, form.CurrentChannel.Number).Show(this);
            }
        }

        /// <summary>The profile table of the active device window's device.</summary>
        private void OnMonitorProfiler(object sender, EventArgs e)
        {
            DeviceForm form = ActiveDeviceForm;
            if (form != null && Program.CheckAuthorization(Program.User.Profiler))
            {
                new ProfilerForm(form.CurrentModel, form.CurrentChannel.Number).Show(this);
            }
        }

        /// <summary>The input, output and sensor lights of the active device window's device; it only reads, so it needs no privilege.</summary>
        private void OnMonitorHardware(object sender, EventArgs e)
        {
            DeviceForm form = ActiveDeviceForm;
            if (form == null)
            {
                return;
            }
            var hardware = new BaseHardwareControl(form.CurrentModel) { Dock = DockStyle.Fill };
            hardware.Translate(Program.RM, ResourceManager.CultureInfo);
            // The client size is taken from the control's own size, so the fixed tool window wraps
            // it exactly.
            var view = new Form { Text = Program.RM.GetString("MDI_Hardware"), ClientSize = hardware.Size, FormBorderStyle = FormBorderStyle.FixedToolWindow };
            view.Controls.Add(hardware);
            // Polling starts once the window is on screen, not when the control is built.
            view.Shown += delegate { hardware.StartPolling(); };
            view.Show(this);
        }
    }
}

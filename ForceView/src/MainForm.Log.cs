/*
 * Adds the log, log viewer, CSV export and curve display commands to the main window's menus, and
 * handles the ones that don't belong to a device window. The Log menu's three items pass each
 * click to whichever device window is active at that moment. They are enabled each time the menu
 * opens, from whether a device window is active and from _logState, which the main form's
 * UpdateLogButtons keeps. Opening a log builds a separate device model whose registry file is
 * deleted when the model is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Talrenix.Cfm.Library;

namespace ForceView
{
    public partial class MainForm
    {
        /// <summary>The log viewer's model reads and saves the registry file of this id, which no device uses.</summary>
        private const int LogViewerId = 0;

        private ToolStripMenuItem _mLogNew;
        private ToolStripMenuItem _mLogAppend;
        private ToolStripMenuItem _mLogClose;

        partial void InitializeLogCommands()
        {
            // Each lambda reads ActiveDeviceForm when it is clicked, so the command goes to the
            // window active then, not to the one active at startup.
            _mLogNew = new ToolStripMenuItem(Program.RM.GetString("MDI_LogNew") + "...", null, (sender, e) => ActiveDeviceForm.OnLogNew(sender, e));
            _mLogAppend = new ToolStripMenuItem(Program.RM.GetString("MDI_LogAppend") + "...", null, (sender, e) => ActiveDeviceForm.OnLogAppend(sender, e));
            _mLogClose = new ToolStripMenuItem(Program.RM.GetString("MDI_LogClose"), null, (sender, e) => ActiveDeviceForm.OnLogClose(sender, e));
            _mLog.DropDownItems.AddRange(new ToolStripItem[] { _mLogNew, _mLogAppend, _mLogClose });
            _mLog.DropDownOpening += (sender, e) =>
            {
                bool device = ActiveDeviceForm != null;
                // New and Append need logging off and Close needs it on; with no active device
                // window all three stay disabled.
                _mLogNew.Enabled = _mLogAppend.Enabled = device && _logState == CfmLogState.Off;
                _mLogClose.Enabled = device && _logState == CfmLogState.Logging;
            };

            _mFile.DropDownItems.Insert(_mFile.DropDownItems.IndexOf(_mRemoveDevice) + 1, new ToolStripMenuItem(Program.RM.GetString("MDI_LogOpen") + "...", null, OnLogOpen));
            _mTools.DropDownItems.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem(Program.RM.GetString("EX_Title") + "...", null, OnExportCsv),
                new ToolStripMenuItem(Program.RM.GetString("CD_CurveDisplaySettings") + "...", null, OnCurveDisplay),
            });
        }

        /// <summary>Opens a log file in a log viewer window with one tab per logged channel.</summary>
        private void OnLogOpen(object sender, EventArgs e)
        {
            Program.OpenFileDialog.Filter = "ForceView Log File|*.fvdb;*.cfmlog;*.mdb";
            Program.OpenFileDialog.FileName = "";
            if (Program.OpenFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string path = Program.OpenFileDialog.FileName;
            var model = new CfmDeviceModel(LogViewerId, true);
            // Disposing the model deletes the registry file written under LogViewerId, so that
            // file does not outlive the model.
            model.Disposed += (s, a) => File.Delete(CfmRegistry.DirPath + LogViewerId + ".config");
            int maxRecs;
            CfmChannel[] channels;
            List<CfmLogEntry> entries = model.LogOpen(path, null, null, -1, out maxRecs, out channels);
            // Null channels get no message here; a file that gave channels but no entries reports
            // that it is empty. The model is disposed either way, which also deletes its registry
            // file.
            if (entries.Count == 0)
            {
                if (channels != null)
                {
                    CfmMessages.NoEntries();
                }
                model.Dispose();
                return;
            }
            var form = new LogViewForm(model, entries[0].ChannelSettings) { MaxRecCount = maxRecs, MdiParent = this };
            form.LoadLog(channels, path);
            form.Show();
        }

        private void OnExportCsv(object sender, EventArgs e)
        {
            using (var form = new ExportCsvForm())
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>Edits the curve display settings and draws every device's curve images with them.</summary>
        private void OnCurveDisplay(object sender, EventArgs e)
        {
            using (var form = new CurveDisplayForm())
            {
                form.ShowDialog(this);
            }
            // This runs after the dialog closes, whatever its result, and applies
            // CfmSettings.Instance to every channel's curve image in every model.
            foreach (CfmDeviceModel model in Program.Models)
            {
                foreach (CfmChannel channel in model.Channels)
                {
                    CfmOps.Synchronize(channel.CurveImage, CfmSettings.Instance);
                }
            }
        }
    }
}

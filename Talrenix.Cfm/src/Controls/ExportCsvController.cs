/*
 * Drives the dialog that exports a log file to CSV. Browsing for a log loads its entries on a
 * worker thread, raising LogBegin before and LogEnd after, and marshals the results back through
 * the parent form. Browsing for a CSV records the target path and shows its file name. Export
 * needs both paths and loaded entries, can fill in missing sensor units, and then hands everything
 * to a CfmLogExporter whose progress and finish events update the dialog. A non-null _exporter
 * marks an export in progress, which OnClose checks before shutting the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Talrenix.Utilities;
using Talrenix.Cfm.Library;
using System.Threading;
using System.Globalization;
using Talrenix.Shared;

namespace Talrenix.Cfm.Controls
{
	public class ExportCsvController : ITranslatable
	{
		private ProgressBar _progress;
		private Label _lblProgress;
		private Button _btnBrowseCsv;
		private Button _btnBrowseLog;
		private Button _btnClose;
		private Button _btnExport;
		private TextBox _txtCsvPath;
		private TextBox _txtLogPath;
		private Label _lblTargetCsv;
		private Label _lblLogFile;
		private RadioButton _rdoLogData;
		private RadioButton _rdoCurveData;
		private CheckBox _chkAutoSplit;
		private GroupBox _groupOptions;

		private string _logPath;
		private string _csvPath;
		/// <summary>
		/// This stays null until a load finishes and is reset to null at the start of each load, so
		/// Export refuses while loading or after a failed read.
		/// </summary>
		private List<CfmLogEntry> _entries;

		private CfmLogExporter _exporter;

		private Control _parent;

		public event EventHandler LogBegin;
		public event EventHandler LogEnd;

		public ExportCsvController(Control parent)
		{
            ReflectionCache.SetFields(this, parent);
			_parent = parent;
			// Disposing the parent and pressing Close both go through OnClose.
			_parent.Disposed	+= new EventHandler(OnClose);
			_btnBrowseCsv.Click += new EventHandler(OnBrowseCsv);
			_btnBrowseLog.Click += new EventHandler(OnBrowseLog);
			_btnClose.Click		+= new EventHandler(OnClose);
			_btnExport.Click	+= new EventHandler(OnExport);
            Translate(CfmOps.RM, ResourceManager.CultureInfo);
		}

		void OnClose(object sender, EventArgs e)
		{
			// An export is running. Answering No keeps the dialog open and the export going.
			if (_exporter != null)
			{
				if (MessageBox.Show(CfmOps.RM.GetString("EX_msgExporting"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					return;
				_exporter.Cancel();
			}
			// Closing, not disposing, ends a modal dialog so that Mono enables the other windows again.
			if (!_parent.IsDisposed) ((Form)_parent).Close();
		}

		void OnExport(object sender, EventArgs e)
		{
			// The button is disabled first so a second click cannot start another export. Each
			// early return below re-enables it.
			_btnExport.Enabled = false;
			if(_entries==null)
			{
				MessageBox.Show("The log file is still loading.  Please wait.", "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				_btnExport.Enabled = true;
				return;
			}
			if( string.IsNullOrEmpty( _logPath ) || string.IsNullOrEmpty(_csvPath))
			{
                MessageBox.Show(CfmOps.RM.GetString("EX_msgNoPaths"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				_btnExport.Enabled = true;
				return;
			}


			// Only the first entry is checked for missing units. If the user cancels either
			// prompt, the export still goes ahead with those units unset.
			if (_entries.Count > 0 && _entries[0].SensorUnits == null)
			{
				string msg = CfmOps.RM.GetString("msg_NoUnits");
				string title = CfmOps.RM.GetString("MDI_LogOpen");
				if (MessageBox.Show(msg, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
                    using (FormUnitsSel ufm = new FormUnitsSel())
					{
						if (ufm.ShowDialog() == DialogResult.OK)
						{
							// Fills only entries without units; entries that already have units
							// keep them.
							foreach (var item in _entries)
							{
								if (item.SensorUnits == null)
									item.SensorUnits = ufm.Units;
							}
						}
					}
                }
			}
			_exporter = new CfmLogExporter(_csvPath, _entries, _parent);
			// Maximum was set to the entry count when the log loaded, so index 0 shows 1 and the
			// last entry fills the bar.
			_exporter.EntryParsed += (a,b) => _progress.Value = _exporter.CurrentIndex + 1;
			_exporter.Finished	  += (a,b) => 
									{
                                            MessageBox.Show(CfmOps.RM.GetString("EX_msgSuccess"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
										_btnExport.Enabled = true;
										// Clearing this tells OnClose the export is over, so
										// closing no longer prompts.
										_exporter = null;
									};
			_exporter.Start(_rdoLogData.Checked, _chkAutoSplit.Checked);
		}

		void OnBrowseLog(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "ForceView Log File|*.fvdb;*.cfmlog;*.mdb";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _logPath = dlg.FileName;
                    if (LogBegin != null)
                        LogBegin(this, null);
                    _txtLogPath.Text = "Loading...Please wait...";
                    _btnBrowseLog.Enabled = false;
                    // Reading runs off the UI thread. Every control change afterwards goes through
                    // BeginInvoke on the parent.
                    new Thread(new ThreadStart(() =>
                    {
                        _entries = null;
                        int version;
                        try
                        {
                            _entries = CfmLogger.Read(_logPath, out version);
                        }
                        catch (Exception ex)
                        {
                            _parent.BeginInvoke(new ThreadStart(() =>
                            {
                                _btnBrowseLog.Enabled = true;
                                _txtLogPath.Text = "";
                                if (LogEnd != null)
                                    LogEnd(this, null);
                                MessageBox.Show(ex.Message, "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            }));
                            // On failure _entries stays null, so Export keeps refusing even though
                            // _logPath is already set.
                            return;
                        }

                        _parent.BeginInvoke(new ThreadStart(() =>
                        {
                            _btnBrowseLog.Enabled = true;
                            _txtLogPath.Text = GetFilename(_logPath);
                            // This runs only after a successful read, sizing the progress bar to
                            // the entry count and resetting it for the next export.
                            _progress.Maximum = _entries.Count;
                            _progress.Value = 0;
                            if (LogEnd != null)
                                LogEnd(this, null);
                        }));
                    })) { Name = "ExportCsvControl.OnBrowseLog" }.Start();
                }
			}
		}

		
		void OnBrowseCsv(object sender, EventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
                dlg.Filter = "Comma Separated Value|*.csv";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _csvPath = dlg.FileName;
                    _txtCsvPath.Text = GetFilename(_csvPath);
                }
			}
		}

		private static string GetFilename(string path)
		{
			// Keeps the text after the last backslash or directory separator, so "C:\logs\run.csv"
			// gives "run.csv". A path with neither comes back whole.
			string[] split = path.Split('\\', System.IO.Path.DirectorySeparatorChar);
			return split[split.Length - 1];
		}

        /// <summary>
        /// Sets every caption in the dialog, including the parent form's title. The constructor
        /// calls it once with the current culture.
        /// </summary>
        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            _btnBrowseCsv.Text = resources.GetString("EX_Browse", culture);
            _btnBrowseLog.Text = resources.GetString("EX_Browse");
            _btnClose.Text = resources.GetString("UM_Close");
            _btnExport.Text = resources.GetString("EX_Export");
            _lblLogFile.Text = resources.GetString("EX_FVLogFile");
            _lblProgress.Text = resources.GetString("EX_Progress");
            _lblTargetCsv.Text = resources.GetString("EX_TargetCsvFile");
            _groupOptions.Text = resources.GetString("EX_DataToExport");
            _rdoLogData.Text = resources.GetString("EX_LogData");
            _rdoCurveData.Text = resources.GetString("EX_CurveData");
            _chkAutoSplit.Text = resources.GetString("EX_AutoSplit");
            _parent.Text = resources.GetString("EX_Title");
        }
	}
}

/*
 * A user control that shows one channel's stored log, one entry at a time, with a curve image,
 * counters and trend graphs, and lets the user page through entries and edit comments and classes.
 * Entries are fetched in pages of up to MAXRECS by SQL text built here and read on a
 * BackgroundWorker through CfmLogger.Read. The completion handler passes each page to LoadLog and
 * then recomputes which paging buttons are enabled. The horizontal scroll bar's 1-based value
 * selects the entry in _logentries, and OnScrollChanged pushes that entry into the channel,
 * counters and labels. Hovering and clicking on a trend moves a highlight line and jumps the
 * scroll bar by the hovered reading's offset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using Talrenix.Utilities;
using Talrenix.Imaging;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Imaging;
using ForceView.Forms;
using ForceView.Properties;

namespace ForceView
{
    public class LogChannelControl : UserControl, ITranslatable
    {
        Talrenix.Cfm.Library.CfmChannel _channel = null;
        CounterControl _counterControl;
        List<CfmLogEntry> _logentries;
        BackgroundWorker m_oWorker;
        Button ProgressCancelButton;
        ProgressForm _dlgProgressStatus;
        int _lastRecNum = -1;
        int _curRecId = -1;
        int _highlightlogentry = -1;
        string _logPath;
        DateTime _curRecDate;
        /// <summary>
        /// The order of this list matters: an entry's ClassID is used directly as the combo box
        /// SelectedIndex, so index 0 is "Not Classed" and index 14 is "Deleted".
        /// </summary>
        static readonly List<ClassObject> _listClasses = new List<ClassObject>() {
            new ClassObject("Not Classed", ClassObject.Classification.None),
            new ClassObject("Good", ClassObject.Classification.Good),
            new ClassObject("Bad", ClassObject.Classification.Bad),
            new ClassObject("Headroom", ClassObject.Classification.Headroom),
            new ClassObject("1 Missing Strand", ClassObject.Classification.MissingStrand1),
            new ClassObject("2 Missing Strands", ClassObject.Classification.MissingStrand2),
            new ClassObject("3 Missing Strands", ClassObject.Classification.MissingStrand3),
            new ClassObject("4 Missing Strands", ClassObject.Classification.MissingStrand4),
            new ClassObject("15% High Insulation", ClassObject.Classification.HI_Insul_15),
            new ClassObject("25% High Insulation", ClassObject.Classification.HI_Insul_25),
            new ClassObject("50% High Insulation", ClassObject.Classification.HI_Insul_50),
            new ClassObject("No Strip", ClassObject.Classification.NoStrip),
            new ClassObject("Other (1)", ClassObject.Classification.Other1),
            new ClassObject("Other (2)", ClassObject.Classification.Other2),
            new ClassObject("Deleted", ClassObject.Classification.Deleted)};
        /// <summary>
        /// Raw date-time text of the entry on screen, offered as the default date when the Goto
        /// dialog opens.
        /// </summary>
        string _curDateTimeRaw = "";
        bool _isReloaded = false;
        /// <summary>
        /// Paging state shared by the query builders, the completion handler and
        /// SetNavigationCtrls: _isFwd/_isBak give the direction of the last request, _isBOF/_isEOF
        /// mark a page shorter than MAXRECS, and _jumpBOF/_jumpEOF mark a First/Last jump.
        /// </summary>
        bool _jumpBOF = true;
        bool _isFwd = false;
        bool _isBak = false;
        bool _isEOF = false;
        bool _isBOF = false;

        /// <summary>
        /// Page size used as the LIMIT of every query; a page shorter than this marks the start or
        /// end of the log.
        /// </summary>
        const int MAXRECS = 1000;
        bool _mouseovertrend = false;
        /// <summary>
        /// True when the last query used DESC order, so LoadLog reverses the page back into
        /// ascending id order.
        /// </summary>
        bool _orderByDESC = false;
        bool _jumpEOF = false;

        string _lastDateSelected = null;
        string _lastTimeSelected = null;
        /// <summary>
        /// Entries whose comment or class was set; every Set press appends to it and the whole list
        /// is sent to the model.
        /// </summary>
        List<CfmLogEntry> _commentslist = new List<CfmLogEntry>();

        private System.ComponentModel.IContainer components;

        internal CfmChannel CfmChannel { get { return _channel; } }
        internal int CurrentLogValue { get { return _hScroll.Value; } }
        internal List<CfmLogEntry> CommentsList { get { return _commentslist; } }
        public int MaxRecCount { get; set; }

        /// <summary>
        /// Places the channel's curve image in column 0, spanning rows 0 to 2, and the counters in
        /// row 3; each trend goes in column 1 at the row of its index. Translate is called only
        /// after _counterControl exists, because it translates the counters too.
        /// </summary>
        public LogChannelControl(Talrenix.Cfm.Library.CfmChannel channel, string logPath)
        {
            InitializeComponent();

            _channel = channel;
            _logPath = logPath;

            _counterControl = new CounterControl();
            _counterControl.Dock = DockStyle.Fill;
            _counterControl.Padding = Padding.Empty;
            _counterControl.Margin = new Padding(1);
            _tableLayoutPanel.Controls.Add(_counterControl, 0, 3);

            _channel.CurveImage.Dock = DockStyle.Fill;
            _channel.CurveImage.Padding = Padding.Empty;
            _channel.CurveImage.Margin = new Padding(1);
            _tableLayoutPanel.Controls.Add(_channel.CurveImage, 0, 0);
            _tableLayoutPanel.SetRowSpan(_channel.CurveImage, 3);

            for (int t = 0; t < _channel.Trends.Count; t++)
            {
                _channel.Trends[t].Dock = DockStyle.Fill;
                _channel.Trends[t].Padding = Padding.Empty;
                _channel.Trends[t].Margin = new Padding(1);
                _tableLayoutPanel.Controls.Add(_channel.Trends[t], 1, t);

                // Each trend draws the hover line through DrawHoverLogLine and reports mouse
                // enter, leave, move and click, which drive _highlightlogentry.
                _channel.Trends[t].Decorators += new EventHandler<DecoratorEventArgs>(DrawHoverLogLine);
                _channel.Trends[t].MouseEnter += new EventHandler(OnTrendMouseEnter);
                _channel.Trends[t].MouseLeave += new EventHandler(OnTrendMouseLeave);
                _channel.Trends[t].MouseMove += new MouseEventHandler(OnTrendMouseMove);
                _channel.Trends[t].Click += new EventHandler(OnTrendClick);
            }
            Translate(ForceView.Program.RM, ResourceManager.CultureInfo);
            // The class combo box is bound to the shared static list and stays hidden until
            // LoadLog shows a loaded page.
            _cboClass.DataSource = _listClasses;
            _cboClass.DisplayMember = "ClassName";
            _cboClass.ValueMember = null;
            _cboClass.Visible = false;

            // A single worker is created per control and reused for every page request; IsBusy
            // checks elsewhere stop overlapping loads.
            if (m_oWorker == null)
            {
                m_oWorker = new BackgroundWorker();
                m_oWorker.DoWork += new DoWorkEventHandler(OnWorker_DoWork);
                m_oWorker.ProgressChanged += new ProgressChangedEventHandler(OnWorker_ProgressChanged);
                m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnWorker_RunWorkerCompleted);

                m_oWorker.WorkerReportsProgress = true;
                m_oWorker.WorkerSupportsCancellation = true;
            }
        }

        private void OnWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ForceView.Program.UpdateProgress(e.ProgressPercentage);
        }

        /// <summary>
        /// Runs on the worker thread. The argument is the SQL text from one of the query builders.
        /// Cancellation is checked only after Read returns, so a cancelled read still finishes
        /// before the result is discarded.
        /// </summary>
        private void OnWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string procmsg = (string)e.Argument;

            int maxrecs;
            List<CfmLogEntry> list = CfmLogger.Read(_logPath, out maxrecs, procmsg, sender, -1);
            e.Result = list;
            MaxRecCount = maxrecs;

            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs back on the UI thread and ends every load by restoring the cursor and removing the
        /// progress form, including when the load is cancelled or fails. An empty result makes
        /// LoadLog return early, so the old page stays on screen. The "no entries" message is shown
        /// only when _isReloaded is set, and only the date-time query sets it.
        /// </summary>
        private void OnWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
            Program.DisposeProgressForm();

            if (e.Cancelled)
                return;

            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message);
                return;
            }

            var list = e.Result as List<CfmLogEntry>;
            int count = (list != null) ? list.Count : 0;
            LoadLog((List<CfmLogEntry>)list);

            SetNavigationCtrls(_logentries.Count);

            if (count == 0 && _isReloaded)
            {
                _isReloaded = false;
                CfmMessages.NoEntries();
            }
        }

        /// <summary>
        /// A non-empty page shorter than MAXRECS marks the end that was being paged toward. For
        /// example, Next returning 340 rows sets _isEOF, which disables Next and Last. With count 0
        /// the requested direction itself is marked as the boundary. A First or Last jump also
        /// disables the buttons for that end.
        /// </summary>
        public void SetNavigationCtrls(int count)
        {
            if (count > 0)
            {
                _isEOF = (_isFwd && count < MAXRECS) ? true : false;
                _isBOF = (_isBak && count < MAXRECS) ? true : false;
            }
            else
            {
                _isBOF = _isBak;
                _isEOF = _isFwd;
            }

            _cmdFirst.Enabled = (!_jumpBOF && _isBOF == false) ? true : false;
            _cmdPrev.Enabled = (!_jumpBOF && _isBOF == false) ? true : false;
            _cmdLast.Enabled = (!_jumpEOF && _isEOF == false) ? true : false;
            _cmdNext.Enabled = (!_jumpEOF && _isEOF == false) ? true : false;
        }


        private void DisposeBackgroundWorker()
        {
            if (m_oWorker != null)
            {
                m_oWorker.DoWork -= new DoWorkEventHandler(OnWorker_DoWork);
                m_oWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(OnWorker_RunWorkerCompleted);
                m_oWorker.Dispose();
                m_oWorker = null;
            }
        }

        /// <summary>
        /// Moves the scroll bar by the hovered reading's offset from LogLineReading. With value
        /// 200, LogLineReading 49 and hovered reading 30, the new value is 200 - 19 = 181. A result
        /// outside the scroll range is ignored, and the highlight is cleared either way.
        /// </summary>
        private void OnTrendClick(object sender, EventArgs e)
        {
            if (_mouseovertrend == true)
            {
                TrendGraph tg = sender as TrendGraph;
                TrendGraphState state = tg.State as TrendGraphState;

                int pos = (_hScroll.Value - (state.Positions.LogLineReading - _highlightlogentry));
                _highlightlogentry = -1;
                if (pos <= _hScroll.Maximum && pos >= _hScroll.Minimum)
                    _hScroll.Value = pos;
            }
        }

        /// <summary>
        /// Maps the mouse from control pixels to bitmap pixels, then to a reading index past the
        /// separator. With a bitmap 600 wide, separator 100 and 50 readings, the interval is 10. A
        /// 300-wide control with e.X 200 gives x 400 and index 30. Every trend is then invalidated
        /// so all of them redraw the line.
        /// </summary>
        private void OnTrendMouseMove(object sender, MouseEventArgs e)
        {
            TrendGraph tg = sender as TrendGraph;
            TrendGraphState state = tg.State as TrendGraphState;
            if (_mouseovertrend == true)
            {
                int trendWidth = state.Bitmap.Width - state.Positions.SeperatorPosition;
                float interval = (float)trendWidth / (float)state.Parameters.ReadingCount;

                float x = (float)e.X / tg.Width * state.Bitmap.Width;
                _highlightlogentry = (int)((x - state.Positions.SeperatorPosition) / interval);
                foreach (TrendGraph tg2 in _channel.Trends)
                {
                    tg2.Invalidate();
                }
            }
        }

        private void OnTrendMouseLeave(object sender, EventArgs e)
        {
            _highlightlogentry = -1;
            _mouseovertrend = false;
            foreach (TrendGraph tg in _channel.Trends)
                tg.Invalidate();
        }

        private void OnTrendMouseEnter(object sender, EventArgs e)
        {
            _mouseovertrend = true;
        }

        /// <summary>
        /// Decorator callback run during each trend repaint. It adds BarWidth and 0.5 before
        /// truncating, which rounds the line position for non-negative values, and draws it the
        /// full bitmap height.
        /// </summary>
        private void DrawHoverLogLine(object sender, DecoratorEventArgs e)
        {
            if (_highlightlogentry > -1)
            {
                TrendGraphState state = e.State as TrendGraphState;

                int x = state.Positions.SeperatorPosition + (int)((state.Positions.XInterval * _highlightlogentry) + state.Positions.BarWidth + 0.5f);
                state.Graphics.DrawLine(Pens.Orange, x, 0, x, state.Bitmap.Height);
            }
        }

        /// <summary>
        /// Sets the caption texts from the resource manager. The firmware and date labels are
        /// rewritten per entry in OnScrollChanged.
        /// </summary>
        public void Translate(Talrenix.Utilities.ResourceManager resources, System.Globalization.CultureInfo culture)
        {
            _counterControl.Translate(resources, culture);
            _btnGotoEntry.Text = resources.GetString("LC_GotoEntry");
            _btnSet.Text = resources.GetString("CC_Set");
            _lblComment.Text = resources.GetString("LC_Comment");
            _lblDateTime.Text = resources.GetString("LC_DateTime");
        }

        /// <summary>
        /// The ValueChanged handler is detached while Value, Minimum and Maximum change, so no
        /// intermediate value shows an entry from a half-replaced list. It is reattached after one
        /// explicit refresh. The first load keeps the given list itself. Later loads reverse DESC
        /// pages into ascending order and copy them into the existing list. The view then lands on
        /// the first entry when paging forward and on the last when paging backward.
        /// </summary>
        public void LoadLog(List<CfmLogEntry> entries)
        {
            if (entries == null || entries.Count == 0)
                return;

            _hScroll.ValueChanged -= new EventHandler(OnScrollChanged);
            _hScroll.Value = 1;

            if (_logentries == null || _logentries.Count == 0)
            {
                _logentries = entries;
            }
            else
            {
                if (_orderByDESC)
                    entries.Reverse();
                _logentries.Clear();
                _logentries.AddRange(entries);
                _hScroll.Maximum = _logentries.Count;
                if (_isFwd)
                    _hScroll.Value = 1;
                else if (_isBak)
                    _hScroll.Value = _logentries.Count;
            }

            // Sets MaxRecCount from the page size only when it still holds -1.
            if (MaxRecCount == -1) MaxRecCount = _logentries.Count;

            _hScroll.LargeChange = 1;
            _hScroll.Minimum = 1;
            _hScroll.Maximum = _logentries.Count;

            if (entries.Count > 0)
            {
                // The class selector is shown and enabled only when CfmDbLog.IsNoClass is false.
                _cboClass.Visible = !CfmDbLog.IsNoClass;
                _cboClass.Enabled = _cboClass.Visible;

                OnScrollChanged(_hScroll, null);
                _hScroll.ValueChanged += new EventHandler(OnScrollChanged);
            }
        }

        //SELECT * FROM fv_log WHERE (SUBSTR([channel_settings],2,6) LIKE 'CSFF01') ORDER BY id ASC  LIMIT 1000;
        private string BuildQueryGetFirstLast(int recLimit, int chanNumber, bool first=true)
        {
            // A First request reads the oldest MAXRECS rows in ascending order and sets _jumpBOF,
            // so First and Prev become disabled. A Last request reads the newest rows in
            // descending order and sets _jumpEOF; LoadLog reverses that page.
            _jumpBOF = first;
            _jumpEOF = !first;
            _orderByDESC = !first;

            string order = (first == true) ? " ASC " : " DESC ";

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT * FROM ");
            sb.Append("fv_log");
            // select purged database because we're selecting by channel
            sb.Append(" WHERE (SUBSTR([channel_settings],2,6) LIKE 'CSFF0");
            // The channel number is appended after the fixed prefix; channel 2 gives 'CSFF02',
            // matched against six characters of channel_settings starting at the second.
            sb.Append(chanNumber);
            sb.Append("')");
            sb.Append(" ORDER BY id ");
            sb.Append(order);
            sb.Append(" LIMIT ");
            sb.Append(recLimit);
            return sb.ToString();
        }

        //SELECT * FROM fv_log WHERE (id > 35 AND SUBSTR([channel_settings],2,6) LIKE 'CSFF02') ORDER BY id ASC  LIMIT 1000
        private string BuildQueryByID(int idOffset, int recLimit, int chanNumber, bool greater = true, bool equalto=false)
        {
            // Continues paging from a known id. Any earlier boundary or jump flag is cleared. With
            // greater false, idOffset 35 and equalto false, this builds "id < 35" with DESC order,
            // which gives the 1000 rows just before id 35, nearest first.
            _isBOF = false;
            _isEOF = false;
            _jumpBOF = false;
            _jumpEOF = false;
            _orderByDESC = (greater == false) ? true : false;

            string eq = equalto ? "= " : " ";
            string comparison = (greater == true) ? " >" + eq : " <" +eq;
            string order = (_orderByDESC == true) ? " DESC " : " ASC ";

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT * FROM ");
            sb.Append("fv_log");
            // select purged database because we're selecting by channel
            sb.Append(" WHERE (id");
            sb.Append(comparison);
            sb.Append(idOffset);
            sb.Append(" AND SUBSTR([channel_settings],2,6) LIKE 'CSFF0");
            sb.Append(chanNumber);
            sb.Append("')");
            sb.Append(" ORDER BY id ");
            sb.Append(order);
            sb.Append(" LIMIT ");
            sb.Append(recLimit);
            return sb.ToString();
        }

        /// <summary>
        /// Builds a LIKE query on [datetime] and resets all paging flags. It sets _isReloaded so an
        /// empty result reports "no entries". The date part is the text before the first space, or
        /// the whole string plus a space when there is none. There is no ORDER BY, so rows come in
        /// database order.
        /// </summary>
        private string BuildQueryByDateTime(string datestring, string timestring, int recLimit, int chanNumber)
        {
            _isFwd = false;
            _isBak = false;
            _isBOF = false;
            _isEOF = false;
            _jumpBOF = false;
            _jumpEOF = false;
            _orderByDESC = false;
            _isReloaded = true;

            int index = datestring.IndexOf(' ');
            string timeportion;
            if (index > -1)
                timeportion = datestring.Substring(0, index);
            else
                timeportion = datestring + " ";

            // we need to work with day zero ("07") minute ("57") & second ("08") to exclude those zero's from the string.
            timestring = timestring.Substring(0, 3) + timestring.Substring(3).Replace('0','_');
            timeportion = timeportion + timestring;

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT * FROM ");
            sb.Append("fv_log");
            // select purged database because we're selecting by channel
            sb.Append(" WHERE (");
            sb.Append("[datetime]");
            sb.Append(" LIKE '");
            sb.Append(timeportion.Replace("'", "''"));
            sb.Append("%' AND SUBSTR([channel_settings],2,6) LIKE 'CSFF0");
            sb.Append(chanNumber);
            sb.Append("')");
            sb.Append(" LIMIT ");
            sb.Append(recLimit);
            return sb.ToString();
        }

        /// <summary>
        /// The scroll value is a 1-based index into _logentries, so value 1 shows entry 0. Values
        /// past the list end are ignored.
        /// </summary>
        private void OnScrollChanged(object sender, EventArgs e)
        {
            ScrollBar b = sender as ScrollBar;
            if (b == null)
                return;

            // work around while go to entry is searching (go to entry overrides this event handler) 
            // also avoids the disable of command buttons.
            if (b.Value < 1)
                return;

            if (b.Value <= _logentries.Count)
            {
                CfmLogEntry entry = _logentries[b.Value - 1];
                // read record ID (column 1) ... for edge-nav use

                _curRecId = entry.Id;

                // Entries carrying units set them on the model registry and the trends. Entries
                // without units take the registry's current units, so later exports of those
                // entries have units too.
                if (entry.SensorUnits != null)
                {
                    // update UI driving the behavior, so that triggers down below won't have to use magic values below.
                    _channel.CfmModel.Registry.RangeUnits = entry.SensorUnits;
                    _channel.SetTrendRangeUnits(entry.SensorUnits);
                }
                else
                {
                    // this handles the older data, in case we need to display the measurement type properly in export.
                    entry.SensorUnits = _channel.CfmModel.Registry.RangeUnits;
                }

                _txtComment.Text = entry.Comment;
                // ClassID must be a valid index into _listClasses, since it selects the combo item
                // directly.
                _cboClass.SelectedIndex = entry.ClassID;
                _lblLogCount.Text = "RecID = " + _curRecId;

                _counterControl.UpdateCounters(entry.RunCurve);
                _channel.RefreshToLog(_hScroll.Value);
                _channel.InvalidateAdvBasicMode(entry.ChannelSettings);
                _channel.EnableTrends(entry.ChannelSettings);

                _lblDateTime.Text = CfmOps.RM.GetString("LC_DateTime") + ": " + entry.DateTime.ToString();
                _curDateTimeRaw = entry.DateTimeRaw;
                _curRecDate = entry.DateTime;
                // Clearing the last chosen date makes the next Goto dialog start from this entry's
                // raw date-time instead.
                _lastDateSelected = string.Empty;

                if (entry.Firmware == null)
                    _lblFirmware.Text = CfmOps.RM.GetString("LC_Firmware") + ": ?";
                else
                    _lblFirmware.Text = CfmOps.RM.GetString("LC_Firmware") + ": " + entry.Firmware.Firmware;
            }
        }

        /// <summary>
        /// Writes the comment text and class index into the entry on screen, then sends the whole
        /// accumulated list to the model, so earlier edits are sent again with each press.
        /// </summary>
        private void OnSetComment(object sender, EventArgs e)
        {
            CfmLogEntry entry = _logentries[this._hScroll.Value - 1];
            entry.Comment = _txtComment.Text;
            entry.ClassID = _cboClass.SelectedIndex;

            _commentslist.Add(entry);

            CfmDeviceModel model = _channel.CfmModel;
            ILogComment[] list = _commentslist.ToArray();
            model.LogUpdateComments(list);
        }

        /// <summary>
        /// Returns false at the last entry when loop is false. With loop true and 5 entries, value
        /// 5 wraps to 1. Each change of Value triggers OnScrollChanged.
        /// </summary>
        internal bool IncrementLog(bool loop)
        {
            if (_hScroll.Value >= _logentries.Count)
            {
                if (loop)
                    _hScroll.Value = 1;
                else
                    return false;
            }
            else
                _hScroll.Value++;

            return true;
        }

        /// <summary>
        /// Mirror of IncrementLog: at value 1 it returns false, or with loop wraps to the last
        /// entry.
        /// </summary>
        internal bool DecrementLog(bool loop)
        {
            if (_hScroll.Value - 1 < 1)
            {
                if (loop)
                    _hScroll.Value = _logentries.Count;
                else
                    return false;
            }
            else
                _hScroll.Value--;

            return true;
        }

        /// <summary>
        /// The loaded page is searched first. A hit within the chosen hour just moves the scroll
        /// bar, with index 4 giving value 5. Only a miss queries the database. The worker is
        /// started only when no progress display is already visible, and the progress form's cancel
        /// button is wired to request cancellation.
        /// </summary>
        private void OnGotoEntry(object sender, EventArgs e)
        {
            string date, time;
            string prevdate = string.IsNullOrWhiteSpace(_lastDateSelected)? _curDateTimeRaw : _lastDateSelected;
            using (LogGotoForm dlg = new LogGotoForm(prevdate, _lastTimeSelected))
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    date = dlg.DateSelected;
                    time = dlg.TimeSelected;

                    _lastTimeSelected = time;
                    _lastDateSelected = date;

                    int index = FindLogEntryByDate(date, time);
                    if (index < 0)
                    {
                        string query = BuildQueryByDateTime(date, time, MAXRECS, _channel.Number);
                        if (m_oWorker != null && m_oWorker.IsBusy == false)
                        {
                            if (Program.IsProgressVisible() == false)
                                m_oWorker.RunWorkerAsync(query);
                            _dlgProgressStatus = Program.ShowProgressStatus(this.ParentForm);
                            _dlgProgressStatus.CancelButton.Click += new System.EventHandler(OnProgressCancelButton_Click);
                        }
                    }
                    else
                        _hScroll.Value = index + 1;
                }
            }
        }

        /// <summary>
        /// CancelAsync only flags the request. The wait cursors stay until the completion handler
        /// resets the cursor and disposes the progress form.
        /// </summary>
        private void OnProgressCancelButton_Click(object sender, EventArgs e)
        {
            if (m_oWorker != null)
            {
                m_oWorker.CancelAsync();
                this.Cursor = Cursors.WaitCursor;
                if (_dlgProgressStatus != null)
                {
                    _dlgProgressStatus.StatusMessage = Program.RM.GetString("CP_Cancel", ResourceManager.CultureInfo) + "...";
                    _dlgProgressStatus.Cursor = Cursors.WaitCursor;
                }
            }
        }

        /// <summary>
        /// Parses the date part plus the hour text with the "en" culture. It returns the index of
        /// the first loaded entry in the hour that starts there. For "14:00", entries from 14:00:00
        /// up to before 15:00:00 qualify. A failed parse or no match returns -1.
        /// </summary>
        private int FindLogEntryByDate(string selDate, string selHour)
        {
            int i = selDate.IndexOf(' ');
            string d;
            if (i > -1)
                d = selDate.Substring(0, i);
            else
                d = selDate + " ";

            int index = -1;
            DateTime result;
            if (DateTime.TryParse(d + selHour, (IFormatProvider)new CultureInfo("en"), DateTimeStyles.None, out result))
            {
                for (int recid = 0; recid < _logentries.Count; recid++)
                {
                    if (_logentries[recid].DateTime >= result && _logentries[recid].DateTime < result.AddHours(1.0))
                    {
                        index = recid;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// All four paging buttons share this handler and are told apart by their Tag. Next and
        /// Prev page from the ids of the last and first loaded entries. First marks the move as
        /// backward and Last as forward, which decides where LoadLog places the view. A query is
        /// started only when the worker is idle.
        /// </summary>
        private void OnNext(object sender, EventArgs e)
        {
            Button b = sender as Button;
            if (b != null)
            {
                string query = null;
                int id;
                if ((string)b.Tag == "Next")
                {
                    _isFwd = true;
                    _isBak = false;
                    id =_logentries[_logentries.Count - 1].Id;
                    query = BuildQueryByID(id, MAXRECS, _channel.Number);
                }
                else if ((string)b.Tag == "Prev")
                {
                    _isFwd = false;
                    _isBak = true;
                    id = _logentries[0].Id;
                    query = BuildQueryByID(id, MAXRECS, _channel.Number, false);
                }
                else if ((string)b.Tag == "First")
                {
                    _isFwd = false;
                    _isBak = true;
                    query = BuildQueryGetFirstLast(MAXRECS, _channel.Number);
                }
                else if ((string)b.Tag == "Last")
                {
                    _isFwd = true;
                    _isBak = false;
                    query = BuildQueryGetFirstLast(MAXRECS, _channel.Number,false);
                }

                if (string.IsNullOrEmpty(query) == false &&
                    m_oWorker != null && m_oWorker.IsBusy == false)
                {
                    Cursor = Cursors.WaitCursor;
                    m_oWorker.RunWorkerAsync(query);
                }
            }
        }

        /// <summary>
        /// The worker and counters are released even on the finalizer path, and the designer
        /// container only when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DisposeBackgroundWorker();

            _counterControl.Dispose();
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-column, five-row table: the detail panel sits in row 3, column 1, and the
        /// paging panel in row 4 across both columns. First and Prev start disabled. The other
        /// cells are filled by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this._cboClass = new System.Windows.Forms.ComboBox();
            this._lblFirmware = new System.Windows.Forms.Label();
            this._lblDateTime = new System.Windows.Forms.Label();
            this._btnGotoEntry = new System.Windows.Forms.Button();
            this._btnSet = new System.Windows.Forms.Button();
            this._lblLogCount = new System.Windows.Forms.Label();
            this._lblComment = new System.Windows.Forms.Label();
            this._txtComment = new System.Windows.Forms.TextBox();
            this._hScroll = new System.Windows.Forms.HScrollBar();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this._cmdNext = new System.Windows.Forms.Button();
            this._cmdLast = new System.Windows.Forms.Button();
            this._cmdPrev = new System.Windows.Forms.Button();
            this._cmdFirst = new System.Windows.Forms.Button();
            System.Windows.Forms.Panel _panel2 = new System.Windows.Forms.Panel();
            _panel2.SuspendLayout();
            this._tableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cboClass
            // 
            this._cboClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cboClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboClass.FormattingEnabled = true;
            this._cboClass.Location = new System.Drawing.Point(68, 112);
            this._cboClass.Name = "_cboClass";
            this._cboClass.Size = new System.Drawing.Size(255, 26);
            this._cboClass.TabIndex = 3;
            // 
            // _lblFirmware
            // 
            this._lblFirmware.AutoSize = true;
            this._lblFirmware.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblFirmware.Location = new System.Drawing.Point(208, 6);
            this._lblFirmware.Name = "_lblFirmware";
            this._lblFirmware.Size = new System.Drawing.Size(59, 16);
            this._lblFirmware.TabIndex = 9;
            this._lblFirmware.Text = "Firmware:";
            // 
            // _lblDateTime
            // 
            this._lblDateTime.AutoSize = true;
            this._lblDateTime.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDateTime.Location = new System.Drawing.Point(4, 6);
            this._lblDateTime.Name = "_lblDateTime";
            this._lblDateTime.Size = new System.Drawing.Size(65, 16);
            this._lblDateTime.TabIndex = 8;
            this._lblDateTime.Text = "Timestamp:";
            // 
            // _btnGotoEntry
            // 
            this._btnGotoEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnGotoEntry.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnGotoEntry.Image = global::ForceView.Properties.Resources.arrow_up;
            this._btnGotoEntry.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnGotoEntry.Location = new System.Drawing.Point(3, 112);
            this._btnGotoEntry.Name = "_btnGotoEntry";
            this._btnGotoEntry.Size = new System.Drawing.Size(59, 26);
            this._btnGotoEntry.TabIndex = 7;
            this._btnGotoEntry.Text = "Goto";
            this._btnGotoEntry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnGotoEntry.UseVisualStyleBackColor = true;
            this._btnGotoEntry.Click += new System.EventHandler(this.OnGotoEntry);
            // 
            // _btnSet
            // 
            this._btnSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSet.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnSet.Image = global::ForceView.Properties.Resources.comment_edit;
            this._btnSet.Location = new System.Drawing.Point(329, 112);
            this._btnSet.Name = "_btnSet";
            this._btnSet.Size = new System.Drawing.Size(68, 26);
            this._btnSet.TabIndex = 4;
            this._btnSet.Text = "Set";
            this._btnSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnSet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._btnSet.UseVisualStyleBackColor = true;
            this._btnSet.Click += new System.EventHandler(this.OnSetComment);
            // 
            // _lblLogCount
            // 
            this._lblLogCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._lblLogCount.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLogCount.Location = new System.Drawing.Point(237, 29);
            this._lblLogCount.Name = "_lblLogCount";
            this._lblLogCount.Size = new System.Drawing.Size(160, 18);
            this._lblLogCount.TabIndex = 5;
            this._lblLogCount.Text = "0000/0000";
            this._lblLogCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblComment
            // 
            this._lblComment.AutoSize = true;
            this._lblComment.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblComment.Location = new System.Drawing.Point(4, 32);
            this._lblComment.Name = "_lblComment";
            this._lblComment.Size = new System.Drawing.Size(69, 18);
            this._lblComment.TabIndex = 3;
            this._lblComment.Text = "Comment:";
            // 
            // _txtComment
            // 
            this._txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtComment.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtComment.Location = new System.Drawing.Point(3, 50);
            this._txtComment.Multiline = true;
            this._txtComment.Name = "_txtComment";
            this._txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtComment.Size = new System.Drawing.Size(394, 58);
            this._txtComment.TabIndex = 2;
            // 
            // _hScroll
            // 
            this._hScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this._hScroll.LargeChange = 1;
            this._hScroll.Location = new System.Drawing.Point(102, 0);
            this._hScroll.Maximum = 1;
            this._hScroll.Minimum = 1;
            this._hScroll.Name = "_hScroll";
            this._hScroll.Size = new System.Drawing.Size(590, 24);
            this._hScroll.TabIndex = 4;
            this._hScroll.Value = 1;
            this._hScroll.ValueChanged += new System.EventHandler(this.OnScrollChanged);
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayoutPanel.Controls.Add(_panel2, 1, 3);
            this._tableLayoutPanel.Controls.Add(this.panel1, 0, 4);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 5;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 141F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(800, 600);
            this._tableLayoutPanel.TabIndex = 9;
            // 
            // panel2
            // 
            _panel2.Controls.Add(this._cboClass);
            _panel2.Controls.Add(this._lblFirmware);
            _panel2.Controls.Add(this._lblDateTime);
            _panel2.Controls.Add(this._btnGotoEntry);
            _panel2.Controls.Add(this._btnSet);
            _panel2.Controls.Add(this._lblLogCount);
            _panel2.Controls.Add(this._lblComment);
            _panel2.Controls.Add(this._txtComment);
            _panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            _panel2.Location = new System.Drawing.Point(400, 429);
            _panel2.Margin = new System.Windows.Forms.Padding(0);
            _panel2.Name = "panel2";
            _panel2.Size = new System.Drawing.Size(400, 141);
            _panel2.TabIndex = 0;
            // 
            // panel1
            // 
            this._tableLayoutPanel.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this._hScroll);
            this.panel1.Controls.Add(this._cmdNext);
            this.panel1.Controls.Add(this._cmdLast);
            this.panel1.Controls.Add(this._cmdPrev);
            this.panel1.Controls.Add(this._cmdFirst);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 573);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(794, 24);
            this.panel1.TabIndex = 5;
            // 
            // _cmdNext
            // 
            this._cmdNext.Dock = System.Windows.Forms.DockStyle.Right;
            this._cmdNext.Image = global::ForceView.Properties.Resources.arrow_right_skip;
            this._cmdNext.Location = new System.Drawing.Point(692, 0);
            this._cmdNext.Name = "_cmdNext";
            this._cmdNext.Size = new System.Drawing.Size(51, 24);
            this._cmdNext.TabIndex = 5;
            this._cmdNext.Tag = "Next";
            this._cmdNext.UseVisualStyleBackColor = true;
            this._cmdNext.Click += new System.EventHandler(this.OnNext);
            // 
            // _cmdLast
            // 
            this._cmdLast.Dock = System.Windows.Forms.DockStyle.Right;
            this._cmdLast.Image = global::ForceView.Properties.Resources.arrow_skip_last;
            this._cmdLast.Location = new System.Drawing.Point(743, 0);
            this._cmdLast.Name = "_cmdLast";
            this._cmdLast.Size = new System.Drawing.Size(51, 24);
            this._cmdLast.TabIndex = 5;
            this._cmdLast.Tag = "Last";
            this._cmdLast.UseVisualStyleBackColor = true;
            this._cmdLast.Click += new System.EventHandler(this.OnNext);
            // 
            // _cmdPrev
            // 
            this._cmdPrev.Dock = System.Windows.Forms.DockStyle.Left;
            this._cmdPrev.Enabled = false;
            this._cmdPrev.Image = global::ForceView.Properties.Resources.arrow_left_skip;
            this._cmdPrev.Location = new System.Drawing.Point(51, 0);
            this._cmdPrev.Name = "_cmdPrev";
            this._cmdPrev.Size = new System.Drawing.Size(51, 24);
            this._cmdPrev.TabIndex = 6;
            this._cmdPrev.Tag = "Prev";
            this._cmdPrev.UseVisualStyleBackColor = true;
            this._cmdPrev.Click += new System.EventHandler(this.OnNext);
            // 
            // _cmdFirst
            // 
            this._cmdFirst.Dock = System.Windows.Forms.DockStyle.Left;
            this._cmdFirst.Enabled = false;
            this._cmdFirst.Image = global::ForceView.Properties.Resources.arrow_skip_first;
            this._cmdFirst.Location = new System.Drawing.Point(0, 0);
            this._cmdFirst.Name = "_cmdFirst";
            this._cmdFirst.Size = new System.Drawing.Size(51, 24);
            this._cmdFirst.TabIndex = 7;
            this._cmdFirst.Tag = "First";
            this._cmdFirst.UseVisualStyleBackColor = true;
            this._cmdFirst.Click += new System.EventHandler(this.OnNext);
            // 
            // LogChannelControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tableLayoutPanel);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "LogChannelControl";
            this.Size = new System.Drawing.Size(800, 600);
            _panel2.ResumeLayout(false);
            _panel2.PerformLayout();
            this._tableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region win-ctrls
        private TableLayoutPanel _tableLayoutPanel;
        private Label _lblComment;
        private TextBox _txtComment;
        private Label _lblLogCount;
        /// <summary>
        /// Range is 1 to the number of loaded entries; its value is the 1-based position of the
        /// entry on screen.
        /// </summary>
        private HScrollBar _hScroll;
        private Button _btnSet;
        private Button _btnGotoEntry;
        private Label _lblDateTime;
        private Label _lblFirmware;
        /// <summary>
        /// Its SelectedIndex is read back as the entry's ClassID when the comment is set.
        /// </summary>
        private ComboBox _cboClass;
        private Panel panel1;
        private System.Windows.Forms.Button _cmdNext;
        private System.Windows.Forms.Button _cmdLast;
        private System.Windows.Forms.Button _cmdPrev;
        private System.Windows.Forms.Button _cmdFirst;
        #endregion win-ctrls
    }
}

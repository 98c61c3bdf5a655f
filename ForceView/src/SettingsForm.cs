/*
 * Hosts a modal configuration dialog for a CFM device model. A list box picks one of several
 * settings pages stacked in a group box, and a tab strip picks the channel whose settings those
 * pages show. InitShowDialog must run before anything else: it sets _model, builds per-channel
 * working copies (_ds, _cs, _hs), trims the page list to the device type and loads channel 0 into
 * the pages. Switching channels flushes the pages into the previous channel's copies and loads the
 * next one. OnSave flushes the current channel, writes changed copies to the device and raises
 * SettingsSaving and SettingsSaved. While logging is active, the tabs instead browse logged
 * entries through the scrollbar, and toolstrip buttons load, save or export settings as files.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Talrenix.Cfm.Controller;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;

using Talrenix.Communications;
using Talrenix.Utilities;
using System.IO;

#endregion

namespace ForceView
{
	public partial class SettingsForm : Form, ITranslatable
	{
        #region Instance Fields

        /// <summary>
        /// Help pictures load once, when the class is first used, from a Help folder beside the
        /// executable. A missing file makes the Bitmap constructor throw, which fails the static
        /// initializer and with it every use of SettingsForm.
        /// </summary>
        private static readonly Image ImgHelpSignatureCapture 
            = new Bitmap(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "signature_capture.png"));
        
        /// <summary>
        /// Shown under the help text for the key set_SA_HR.
        /// </summary>
        private static readonly Image ImgHelpSignatureAnalysisHR 
            = new Bitmap(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "signature_analysis_hr.png"));
        
        /// <summary>
        /// Shown under the help text for the key set_SA_VR.
        /// </summary>
        private static readonly Image ImgHelpSignatureAnalysisVR 
            = new Bitmap(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "signature_analysis_vr.png"));

        /// <summary>
        /// Active settings pages in display order. InitShowDialog binds a copy of this list to
        /// _lbSettings, so a list box index is also an index here. The constructor replaces this
        /// initial empty list.
        /// </summary>
        private readonly IList<IController> _settings = new List<IController>();

        /// <summary>
        /// Set by InitShowDialog and read by the handlers without a null check, so none of them may
        /// run before ShowDialog or GetSettingControl.
        /// </summary>
        private CfmDeviceModel _model;
        /// <summary>
        /// True when the board ID is Cfm1000. It hides the toolstrip, skips the per-channel save
        /// loop and drops some pages.
        /// </summary>
        private bool _isCfm1000;
        /// <summary>
        /// Logged entries of the selected channel. Only the logging branch of OnChannelChanged sets
        /// it, and OnScrollChanged reads it.
        /// </summary>
        private IList<CfmLogEntry> _logentries;

        /// <summary>
        /// The log file name, log record ID and record date are kept only to be written into the
        /// CSV header by OnExportCsv.
        /// </summary>
        private string _logFilePath;
        private int _logEntryId;
        private string _logRecDate;

        /// <summary>
        /// Working copies that the pages edit, with one _cs and _hs entry per channel in model
        /// order. InitShowDialogMemory fills them, and only OnSave writes them to the device.
        /// </summary>
        private IDeviceSettings _ds;
        private IChannelSettings[] _cs;
        private HardwareSettings[] _hs;
        private string[] _chanProfile;

        /// <summary>
        /// Pages are kept in fields so InitShowDialog can insert or remove them from _settings by
        /// reference for each device type. Every one stays among _group's controls even when it is
        /// absent from _settings.
        /// </summary>
        private Settings.BasicAdvancedControl _bac = new Settings.BasicAdvancedControl();
	    private Settings.MachineInterfaceControl _mic = new Settings.MachineInterfaceControl();
	    private Settings.MachineControlControl _mcc = new Settings.MachineControlControl();
	    private Settings.AtrSettingsControl _atr = new Settings.AtrSettingsControl();
        private Settings.RegionAnalysisControl _reg = new Settings.RegionAnalysisControl();
        private Settings.SignatureAnalysisControl _san = new Settings.SignatureAnalysisControl();
        private Settings.ChannelSettingsControl _chs = new Settings.ChannelSettingsControl();
        private Settings.SigmaTolerancesControl _stol = new Settings.SigmaTolerancesControl();

        /// <summary>
        /// The settings page currently brought to front in _group, despite the name. Help lookups
        /// and colour highlighting act on it.
        /// </summary>
        private IController _previousControl;
        /// <summary>
        /// Zero-based channel whose values are loaded in the pages, or -1 when none is.
        /// OnChannelChanged flushes edits to this index before it loads another channel.
        /// </summary>
        private int _previousIndex = -1;
        /// <summary>
        /// Full dialog size saved before the CFM1000 shrink to 450×450 and restored on a later open
        /// that does not shrink. A Width of 0 means nothing has been saved.
        /// </summary>
        private System.Drawing.Rectangle _currentSize;

        /// <summary>
        /// Controller of the extra IO tab, or null when no IO tab was built.
        /// </summary>
        private InterfaceController _iocontroller;

        /// <summary>
        /// Help text lookup keyed by a control's Tag. It is only read here, so it must be assigned
        /// before help or highlighting runs.
        /// </summary>
        internal static ResourceManager HelpRM;
		/// <summary>
		/// One-shot timer that clears the help highlighting five seconds after the Help button is
		/// clicked.
		/// </summary>
		private Timer _timerResetColors;

	    #endregion

        #region Events

        /// <summary>
        /// Raised by OnSave after all writes, with whether every write succeeded and the model.
        /// </summary>
        public event Action<Pair<bool, CfmDeviceModel>> SettingsSaved;
        /// <summary>
        /// Raised by OnSave before the first write, always with true.
        /// </summary>
        public event Action<Pair<bool, CfmDeviceModel>> SettingsSaving;

	    #endregion

	    #region Properties

        /// <summary>
        /// Range units carried from the channel settings page to the learn parameters page when the
        /// user switches between pages.
        /// </summary>
        public string RangeUnits { get; set; }

        /// <summary>
        /// Zero-based channel last shown. OnExportCsv writes it plus one.
        /// </summary>
        public int Channel { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Creates every page once. Each later open, whatever the model, reuses these instances.
		/// </summary>
		public SettingsForm()
		{
			InitializeComponent();

			// Escape or the Cancel button closes the dialog with DialogResult.Cancel, which the
			// designer set on that button.
			CancelButton = _btnCancel;

            Program.SetIcon(this, ForceView.Properties.Resources.cog);

            IsModifiedByFile = false;

			// The full page set in its default order. InitShowDialog later inserts pages at
			// indices 1 and 4 and appends or removes others, so this order decides where those
			// pages land.
			_settings = new List<IController>
            {
                new Settings.SignatureCaptureControl(),
                _san,
                _reg,
                new Settings.GrossTolerancesControl(),
                _stol,
                _atr,
                _chs,
                new Settings.LearnParametersControl(),
                _mcc,
                _mic,
                _bac,
            };

			foreach (IController ic in _settings)
			{
				// Every page is assumed to be a UserControl. All of them fill _group on top of
				// each other, and only BringToFront decides which one is visible.
				UserControl uc = (UserControl) ic.Controller.ParentControl;

				uc.AutoScroll = true;
				uc.Dock = DockStyle.Fill;

				_group.Controls.Add(uc);
			}

		    // Stays disabled until OnHelpButtonClicked starts it, and TimerResetColors stops it on
		    // its first tick.
		    _timerResetColors = new Timer();
			_timerResetColors.Interval = 5000;
			_timerResetColors.Tick += TimerResetColors;
			_timerResetColors.Enabled = false;

			// The first page is the help target until the list box selection changes.
			_previousControl = _settings[0];
			_lbSettings.SelectedIndexChanged += OnSettingsChanged;

            // Screens at least 1024 pixels wide get a 12 pt font. The assignment raises
            // OnFontChanged, which pushes the font to the toolstrip and the pages.
            if (Screen.PrimaryScreen.Bounds.Width >= 1024)
            {
                Font = new Font("Trebuchet MS", 12);
            }
		}

		#endregion

		#region Methods

		#region Form Initialization

        /// <summary>
        /// Releases the help-highlight timer once the form starts closing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            _timerResetColors.Dispose();
        }

        /// <summary>
        /// Propagates the form font to the toolstrip, to all pages in _settings, to six page fields
        /// by name (so pages dropped from _settings still follow it) and to the IO control when one
        /// exists.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            _toolstrip.Font = Font;

            foreach (IController ic in _settings)
            {
                ic.Controller.ParentControl.Font = Font;
            }

            _bac.Font = Font;
            _mic.Font = Font;
            _mcc.Font = Font;
            _atr.Font = Font;
            _reg.Font = Font;
            _san.Font = Font;

            if (_iocontroller != null)
            {
                _iocontroller.Control.Font = Font;
            }
        }

        /// <summary>
        /// Runs on a list box selection. Leaving the channel settings page stores its RangeUnits in
        /// RangeUnits. The chosen page is then brought to front and titled, and entering the learn
        /// parameters page copies RangeUnits into it. Example: after editing units on channel
        /// settings and picking learn parameters, that page shows the new units without a save.
        /// </summary>
        private void OnSettingsChanged(object sender, EventArgs e)
		{
			if (_lbSettings.SelectedIndex > -1)
			{
                if (_previousControl is Settings.ChannelSettingsControl)
                {
                    Settings.ChannelSettingsControl channelSettingsControl = (Settings.ChannelSettingsControl)_previousControl;
                    RangeUnits = channelSettingsControl._c.RangeUnits;
                }

                _previousControl = _settings[_lbSettings.SelectedIndex];
                _previousControl.Controller.ParentControl.BringToFront();
                // The group title comes from the selected item's Controller.ToString(), the same
                // member the list box displays.
                _group.Text = (_lbSettings.SelectedItem as IController).Controller.ToString();

                if (RangeUnits != null && _previousControl is Settings.LearnParametersControl)
                {
                    Settings.LearnParametersControl learnParametersControl = (Settings.LearnParametersControl)_previousControl;
                    learnParametersControl._c.RangeUnits = RangeUnits;
                }
			}
		}

        /// <summary>
        /// Handles a tab change in two modes. When logging is not Off, the tab picks the channel
        /// whose logged entries the scrollbar browses. Otherwise the pages are flushed into the
        /// previous channel's working copies and the new channel is loaded. InitShowDialog,
        /// ShowDialog and OnSave also call this method directly with nulls.
        /// </summary>
        private void OnChannelChanged(object sender, EventArgs e)
        {
            if (_model.State.LogState != CfmLogState.Off)
            {
                if (_tabChannels.SelectedIndex >= 0 && _tabChannels.SelectedIndex < _model.ChannelCount)
                {
                    _logentries = _model.Channels[_tabChannels.SelectedIndex].LoggedEntries;
                    Channel = _tabChannels.SelectedIndex;

                    // LargeChange is a tenth of the entries, and Maximum adds it back so the last
                    // entry can be reached. With 45 entries, LargeChange is 4 and Maximum is 49.
                    // With 7 entries, LargeChange is 0, so Maximum becomes 7 and LargeChange is
                    // then raised to 1.
                    _scrollbar.LargeChange = _logentries.Count / 10;
                    _scrollbar.Minimum = 1;
                    _scrollbar.Maximum = _logentries.Count + _scrollbar.LargeChange;

                    if (_scrollbar.LargeChange == 0)
                        _scrollbar.LargeChange = 1;

                    // Loads the entry at the current scroll value into the pages without waiting
                    // for a ValueChanged event.
                    OnScrollChanged(null, null);
                }
            }
            else
            {
                // On a CFM1000, any channel tab is redirected to tab index 1 with the tab control
                // in front. No channel values are flushed or loaded on this path.
                if (_isCfm1000)
                {
                    if (_tabChannels.SelectedIndex < _model.Channels.Count)
                    {
                        _tabChannels.SelectedIndex = 1;
                        _tabChannels.BringToFront();
                        return;
                    }
                }

                // Tabs past the channels, which is the IO tab, need the tab control in front to
                // show their page. Channel tabs send it back so the list box and the page group,
                // which it overlaps, stay visible.
                if (_tabChannels.SelectedIndex >= _model.Channels.Count)
                    _tabChannels.BringToFront();
                else
                    _tabChannels.SendToBack();

                // The pages still hold the previous channel's values, so they go to its copies
                // first. Loading first would overwrite those edits.
                if (_previousIndex < _model.ChannelCount && _previousIndex != -1)
                {
                    UpdateValues(_cs[_previousIndex], _hs[_previousIndex], _ds);
                    Channel =  _previousIndex;
                }

                // Only a channel tab loads values. Selecting the IO tab leaves _previousIndex on
                // the last channel, so a later flush still targets that channel.
                if (_tabChannels.SelectedIndex < _model.ChannelCount && _tabChannels.SelectedIndex != -1)
                {
                    _previousIndex = _tabChannels.SelectedIndex;
                    LoadValues(_cs[_previousIndex], _hs[_previousIndex], _ds);
                    Channel = _previousIndex;
                }
            }
        }

        /// <summary>
        /// Applies localized text to the buttons, the toolstrip and every page currently in
        /// _settings. Pages removed from _settings are not translated.
        /// </summary>
        public void Translate(ResourceManager resources, CultureInfo culture)
		{
            _btnCancel.Text = resources.GetString("CP_Cancel");
            _btnSave.Text = resources.GetString("PO_Apply");

			Text = resources.GetString("UM_Configuration");

            _tsLoadConfig.Text = resources.GetString("set_LoadConfig") + " ...";
            _tsSaveConfig.Text = resources.GetString("set_SaveConfig") + " ...";
            _tsExportCsv.Text = resources.GetString("set_ExportCsv") + " ...";

			foreach (IController controller in _settings)
			{
				controller.Controller.Translate(resources, culture);
			}
		}

		/// <summary>
		/// Each page is set up with _model and then receives cs, hs and ds. A non-empty registry
		/// RangeUnits is pushed into the channel settings and learn parameters pages before their
		/// LoadValues, so values show in those units. This needs _model to be set.
		/// </summary>
		public void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
		{
            foreach (var controller in _settings)
            {
                controller.Controller.Setup(_model);
                if (controller is Settings.ChannelSettingsControl)
                {
                    if (!string.IsNullOrEmpty(_model.Registry.RangeUnits))
                    {
                        Settings.ChannelSettingsControl controlChannelSettings = (Settings.ChannelSettingsControl)controller;
                        controlChannelSettings._c.RangeUnits = _model.Registry.RangeUnits;
                    }
                }
                else if (controller is Settings.LearnParametersControl && !string.IsNullOrEmpty(_model.Registry.RangeUnits))
                {
                    Settings.LearnParametersControl control = (Settings.LearnParametersControl)controller;
                    control._c.RangeUnits = _model.Registry.RangeUnits;
                }
                controller.Controller.LoadValues(cs, hs, ds);
            }
		}

		/// <summary>
		/// Reverse of LoadValues: each page writes its edits into cs, hs and ds, which are normally
		/// entries of the working copies. A non-empty RangeUnits from the channel settings page is
		/// stored in the model registry, and OnSave later persists the registry.
		/// </summary>
		public void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
		{
			foreach (IController controller in _settings)
			{
				controller.Controller.UpdateValues(cs, hs, ds);
                if (controller is Settings.ChannelSettingsControl)
                {
                    Settings.ChannelSettingsControl channelSettingsControl = (Settings.ChannelSettingsControl)controller;
                    string rangeUnits = channelSettingsControl._c.RangeUnits;
                    if(!string.IsNullOrEmpty(rangeUnits))
                    {
                        _model.Registry.RangeUnits = rangeUnits;
                    }
                }
			}
		}

        /// <summary>
        /// Builds the working set from device memory and uses defaults wherever memory holds
        /// nothing. A model with 3 channels gets 3-entry _cs and _hs arrays indexed like
        /// _model.Channels.
        /// </summary>
        private void InitShowDialogMemory()
        {
            if (_model.Memory.DeviceSettings != null)
            {
                _ds = _model.Memory.DeviceSettings.Clone();
            }
            else
            {
                _ds = DeviceSettings.Default;
            }

            _cs = new IChannelSettings[_model.Channels.Count];
            _hs = new HardwareSettings[_model.Channels.Count];

            for (int i = 0; i < _model.Channels.Count; i++)
            {
                var channel = _model.Channels[i];

                if (channel.Memory.ChannelSettings != null)
                {
                    _cs[i] = channel.Memory.ChannelSettings.Clone();
                }
                else
                {
                    _cs[i] = ChannelSettings.Default;
                }

                if (channel.Memory.HardwareSettings != null)
                {
                    _hs[i] = channel.Memory.HardwareSettings.Clone();
                }
                else
                {
                    _hs[i] = HardwareSettings.Default;
                }
            }

            // A CFM1000 that is not logging gets a small window without the toolstrip. The larger
            // size is remembered in _currentSize and restored on the next open that keeps the
            // toolstrip.
            if (_isCfm1000 && _model.State.LogState != CfmLogState.Logging)
            {
                _toolstrip.Visible = false;

                _currentSize.Width = Width;
                _currentSize.Height = Height;

                Width = 450;
                Height = 450;
            }
            else
            {
                _toolstrip.Visible = true;

                if (_currentSize.Width != 0)
                {
                    Width = _currentSize.Width;
                    Height = _currentSize.Height;
                }
            }
        }

        /// <summary>
        /// Prepares the form for one open, in this order: _model and _isCfm1000, then the working
        /// copies, then the channel tabs (one per channel, plus the IO tab for a CfmIo that is not
        /// logging). After that the page list is trimmed by device type, the list box is rebound
        /// and channel 0 is loaded. Last, the tab handler is attached and the text is translated.
        /// </summary>
        private void InitShowDialog(CfmDeviceModel model)
        {
            _model = model;

            _isCfm1000 = model.Memory.Id.BoardID == BoardId.Cfm1000;
     
            InitShowDialogMemory();
            // No channel's controls hold edits yet, so the settings just read are not overwritten.
            _previousIndex = -1;

            _tabChannels.TabPages.Clear();
            foreach (CfmChannel channel in _model.Channels)
            {
                _tabChannels.TabPages.Add(Program.NameOf(channel));
            }

            _iocontroller = null;
            // A failure here only shows a message, and the rest of the dialog still opens.
            if (model.CfmType == CfmType.CfmIo && model.State.LogState != CfmLogState.Logging)
            {
                try
                {
                    InitializeIOTabs(model);
                }
                catch
                {
                    MessageBox.Show("Some problems occurred attempting to load the interface settings.  Please try again.",
                    "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Shapes _settings for each device. Every branch checks membership first, so repeated
            // opens with different models neither duplicate nor lose a page.
            switch (model.CfmType)
            {
                case CfmType.Cfmi100:
                case CfmType.Cfmi100_IAB:
                    if(!_settings.Contains(_atr))
                    {
                        _settings.Insert(4, _atr);
                    }

                    if (!_settings.Contains(_mcc))
                        _settings.Add(_mcc);
                    if (!_settings.Contains(_mic))
                        _settings.Add(_mic);
                    if (_settings.Contains(_bac))
                        _settings.Remove(_bac);
                    if (_settings.Contains(_reg))
                        _settings.Remove(_reg);

                    break;

                // CfmIo keeps exactly one analysis page at index 1, chosen by AnalysisStyle. It
                // puts _bac last unless the board is a CFM1000, which also loses the sigma
                // tolerances page.
                case CfmType.CfmIo:
                    _settings.Remove(_mic);
                    _settings.Remove(_mcc);
                    _settings.Remove(_atr);

                    if (model.AnalysisStyle == AnalysisStyle.Region)
                    {
                        if (!_settings.Contains(_reg))
                            _settings.Insert(1, _reg);
                        if (_settings.Contains(_san))
                            _settings.Remove(_san);
                    }
                    else
                    {
                        if (_settings.Contains(_reg))
                            _settings.Remove(_reg);
                        if (!_settings.Contains(_san))
                            _settings.Insert(1, _san);
                    }
                    // Removing and then appending moves _bac to the end even when it was already
                    // present.
                    if (_settings.Contains(_bac))
                        _settings.Remove(_bac);
                    if (!_isCfm1000)
                        _settings.Add(_bac);
                    if (_isCfm1000)
                    {
                        if (_settings.Contains(_stol))
                            _settings.Remove(_stol);
                        if (_settings.Contains(_bac))
                            _settings.Remove(_bac);
                    }

                    break;

                // Other types keep only the analysis page matching AnalysisStyle. Region keeps
                // _reg at index 1 and drops _san, and any other style does the reverse.
                default:
                    IController analysis = model.AnalysisStyle == AnalysisStyle.Region ? (IController)_reg : _san;
                    _settings.Remove(analysis == _san ? (IController)_reg : _san);
                    if (!_settings.Contains(analysis))
                        _settings.Insert(1, analysis);
                    break;
            }

            // The old selection is clamped before rebinding, because the page list may have shrunk
            // since the last open.
            if (_lbSettings.SelectedIndex >= _settings.Count)
            {
                _lbSettings.SelectedIndex = _settings.Count - 1;
            }

            // Binding a fresh array copy keeps the list box from tracking later changes to
            // _settings. DataSource is set to null first so that Items can be cleared.
            _lbSettings.DataSource = null;
            _lbSettings.Items.Clear();
            _lbSettings.DataSource = new List<IController>(_settings).ToArray();
            _lbSettings.DisplayMember = "Controller";

            if (_lbSettings.SelectedIndex == -1)
            {
                _lbSettings.SelectedIndex = 0;
            }

            // _previousIndex was reset above, so this call loads channel 0 into the pages.
            if (_previousIndex == -1)
            {
                LoadValues(_cs[0], _hs[0], _ds);
            }
            else
            {
                LoadValues(_cs[_previousIndex], _hs[_previousIndex], _ds);
            }

            foreach (IController controller in _settings)
            {
                controller.Controller.Setup(model);
            }

            // Saving needs a connected device that is not logging.
            _btnSave.Enabled = model.Connected && !(model.State.LogState == CfmLogState.Logging);
            _lblLogCount.Visible = false;
            _scrollbar.Visible = false;

            // Called directly because the handler is attached only below. With logging off, on
            // boards other than CFM1000, this records the selected channel in _previousIndex.
            _tabChannels.SendToBack();
            OnChannelChanged(null, null);

            // Detaching before attaching leaves exactly one subscription, however many times the
            // dialog is opened.
            _tabChannels.SelectedIndexChanged -= OnChannelChanged;
            _tabChannels.SelectedIndexChanged += OnChannelChanged;

			Translate(Program.RM, ResourceManager.CultureInfo);
		}

	    #endregion
        #region Show

        /// <summary>
        /// Opens the editor on one channel. When channelIndex differs from the current tab, setting
        /// SelectedIndex fires OnChannelChanged, which flushes the first channel's pages into its
        /// copies and loads channelIndex.
        /// </summary>
        public new DialogResult ShowDialog(CfmDeviceModel model, int channelIndex)
		{
            InitShowDialog(model);

            _tabChannels.SelectedIndex = channelIndex;
            _tsLoadConfig.Enabled = true;
			return base.ShowDialog();
		}

        /// <summary>
        /// Opens the dialog on a logged record. logentry is a 1-based scroll value and must lie
        /// within the scrollbar's Minimum..Maximum, or the Value setter throws. Through
        /// OnScrollChanged it selects _logentries[logentry - 1]. Loading configuration files is
        /// disabled here.
        /// </summary>
        public DialogResult ShowDialog(CfmDeviceModel model, int channelIndex, int logentry, string logfile)
        {
            _logFilePath = logfile;

            InitShowDialog(model);

            _tabChannels.SelectedIndex = channelIndex;
            // The chosen channel's entries, scroll range and number are taken before its record is
            // loaded.
            OnChannelChanged(null, null);
            _scrollbar.Value = logentry;

            _tsLoadConfig.Enabled = false;
            return base.ShowDialog();
        }

        /// <summary>
        /// Runs the same setup without showing the form and returns the page group so a caller can
        /// host it.
        /// </summary>
        public Control GetSettingControl(CfmDeviceModel model, int channelIndex)
        {
            InitShowDialog(model);

            _tabChannels.SelectedIndex = channelIndex;
            _tsLoadConfig.Enabled = true;

            return _group;
        }

        #endregion

        #region Data

        /// <summary>
        /// Builds the IO tab after all channel tabs, so it is always the last tab, which
        /// OnHelpRequested and OnChannelChanged rely on. The interface controller gets the device's
        /// input and output settings, and channel settings taken straight from memory rather than
        /// from the working copies.
        /// </summary>
        private void InitializeIOTabs(CfmDeviceModel model)
	    {
            Settings.InterfaceSettingsControl isc = new Settings.InterfaceSettingsControl(model);
            isc.Font = Font;
            isc.Dock = DockStyle.Fill;

	        TabPage newTab = new TabPage(CfmOps.RM.GetString("IO_Title"));
            newTab.Controls.Add(isc);
            _tabChannels.TabPages.Add(newTab);

	        IChannelSettings[] cs = new IChannelSettings[model.Channels.Count];
	        for (int i = 0; i < cs.Length; i++)
	        {
	            cs[i] = model.Channels[i].Memory.ChannelSettings;
	        }

            _iocontroller = isc.Controller;
	        _iocontroller.LoadValues(model.Memory.InputSettings, model.Memory.OutputSettings, cs);
	    }

	    /// <summary>
	    /// Writes the working set to the device. The first OnChannelChanged call flushes the
	    /// visible channel's pages into its copies. Changed or file-loaded items are then
	    /// collected: device settings first, then per channel the channel settings and, except for
	    /// CfmIo, the hardware settings, then the IO changes. If nothing is collected, only a
	    /// message is shown.
	    /// </summary>
	    private void OnSave(object sender, EventArgs e)
		{
            _btnSave.Enabled = false;

            bool anyChanged = false;
            OnChannelChanged(null, null);

            List<ISettings> changedObjs = new List<ISettings>();

            if (_ds.Modified || IsModifiedByFile)
            {
                changedObjs.Add(_ds);
                anyChanged = true;

                // Unless IsUserCaltavik holds, changed device settings detach every channel from
                // its profile by clearing both name and path.
                if (!ForceViewRegistry.IsUserCaltavik())
                {
                    for (int i = 0; i < _cs.Length; i++)
                    {
                        _model.Channels[i].ProfileName = string.Empty;
                        _model.Channels[i].Registry.ProfilePath = string.Empty;
                    }
                }
            }

            // A CFM1000 skips this loop, so only device settings and IO changes are written for
            // it.
            if (!_isCfm1000)
            {
                bool basicAdvChanged = false;
                for (int i = 0; i < _cs.Length; i++)
                {
                    // Once set, basicAdvChanged stays true for the remaining channels. A mode
                    // change on the first of three channels therefore clears the profiles of all
                    // three.
                    if (_cs[i].BasicAdvModeChanged || IsModifiedByFile)
                        basicAdvChanged = true;

                    if (_cs[i].Modified || IsModifiedByFile)
                    {
                        changedObjs.Add(_cs[i]);
                    }

                    if (_model.CfmType != CfmType.CfmIo)
                    {
                        if (_hs[i].Modified || IsModifiedByFile)
                        {
                            changedObjs.Add(_hs[i]);
                            anyChanged = true;
                        }
                    }

                    if ((_cs[i].Modified || _hs[i].Modified) || basicAdvChanged || IsModifiedByFile)
                    {
                        if (!ForceViewRegistry.IsUserCaltavik())
                        {
                            _model.Channels[i].ProfileName = string.Empty;
                            _model.Channels[i].Registry.ProfilePath = string.Empty;
                        }
                    }
                }
            }

			// The registry is saved whether or not anything is written, which persists the
			// RangeUnits stored by UpdateValues.
			_model.Registry.Save();

            if (_iocontroller != null)
            {
                // The IO controller appends its own changed items to the same list.
                _iocontroller.GetChanges(changedObjs, IsModifiedByFile, _isCfm1000);
            }

            if (changedObjs.Count > 0)
            {
		        Cursor = Cursors.WaitCursor;
                if (SettingsSaving != null)
                    SettingsSaving(new Pair<bool, CfmDeviceModel>(true, _model));

                bool allWritten = true;
                // Every collected item must derive from Talrenix.Cfm.Protocol.Settings, or the foreach
                // cast throws InvalidCastException. A failed write skips the profile update for
                // that item and continues with the next one.
                foreach (Talrenix.Cfm.Protocol.Settings changedObj in changedObjs)
                {
                    if (!_model.Write(changedObj))
                    {
                        allWritten = false;
                        continue;
                    }

                    IChannelSettings newcs = changedObj as IChannelSettings;
                    if (newcs != null)
                    {
                        // Channel is 1-based here, hence the - 1 on model and array indices.
                        int channel = ((IChannelSettings) changedObj).Channel;

                        ICurveResponse curve = _model.Channels[channel - 1].Memory.LearnCurve;
                        // With IsUserCaltavik, a successfully written channel also rewrites its
                        // linked profile file, but only when the lower-cased path contains
                        // ".settings".
                        if (ForceViewRegistry.IsUserCaltavik()
                            && !string.IsNullOrEmpty(_model.Channels[channel - 1].Registry.ProfilePath) 
                            && _model.Channels[channel - 1].Registry.ProfilePath.ToLower().Contains(".settings"))
                        {
                            CfmFiles.SaveSettings(_model.Channels[channel - 1].Registry.ProfilePath,
                                _model.CfmType, curve, newcs, _hs[channel - 1], _ds);
                        }
                    }
                }

                if (SettingsSaved != null)
                {  
                    SettingsSaved(new Pair<bool, CfmDeviceModel>(allWritten, _model));
                }

                // After a partial failure IsModifiedByFile stays set, so the next save again
                // treats every item as changed.
                if (allWritten)
                {
                    IsModifiedByFile = false;
                }

                Cursor = Cursors.Default;

                // Setting DialogResult closes the modal dialog with OK.
                DialogResult = DialogResult.OK;
			}
			else
			{
				CfmMessages.NoSettingsChangesDetected();
			}
		}

        /// <summary>
        /// Reads settings back from the device and compares them with the given items. Channel and
        /// hardware settings are always read from the first channel. The result is shown through
        /// BeginInvoke on Program.MdiParent, so the message box runs on that form's UI thread.
        /// </summary>
        private static void VerifySettings(CfmDeviceModel model, List<ISettings> list)
        {
            List<string> errors = new List<string>();

            foreach (ISettings item in list)
            {
                IDeviceSettings temp = item as IDeviceSettings;
                if (temp != null)
                {
                    IDeviceSettings current = model.ReadDeviceSettings();
                    errors.AddRange(GetDifferences(temp, current));
                }

                IChannelSettings csSettings = item as IChannelSettings;
                if (csSettings != null)
                {
                    IChannelSettings current = model.Channels[0].ReadChannelSettings();
                    errors.AddRange(GetDifferences(csSettings, current));
                }

                HardwareSettings hardwareSettings = item as HardwareSettings;
                if (hardwareSettings != null)
                {
                    HardwareSettings current = model.Channels[0].ReadHardwareSettings();
                    errors.AddRange(GetDifferences(hardwareSettings, current));
                }
            }

            Program.MdiParent.BeginInvoke(new MethodInvoker(() =>
            {
                if (errors.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string item in errors)
                    {
                        sb.Append(item + "\n");
                    }

                    MessageBox.Show(sb.ToString());
                }
                else
                {
                    MessageBox.Show("All match!");
                }
            }));
        }

	    /// <summary>
	    /// Compares every public property of a's runtime type on both objects, skipping Response.
	    /// Example: a property P that is 5 on a and 4 on b adds "P was different. Intended = 5,
	    /// Unit = 4". Any exception, such as a null value on a or b lacking the property, skips
	    /// just that property.
	    /// </summary>
	    private static IList<string> GetDifferences(object a, object b)
        {
            Type type = a.GetType();
            List<string> list = new List<string>();

            foreach (PropertyInfo pi in type.GetProperties())
            {
                try
                {
                    if (pi.Name == "Response")
                        continue;
                    object aValue = pi.GetValue(a, null);
                    object bValue = pi.GetValue(b, null);

                    if (!aValue.Equals(bValue))
                    {
                        list.Add(string.Format("{0} was different. Intended = {1}, Unit = {2}",
                            pi.Name, aValue, bValue));
                    }
                }
                catch
                {
                    continue;
                }
            }

            return list;
        }

		#endregion

        #region CFM-CFM Interface

        /// <summary>
        /// Shows and loads the logged entry at the scroll value. Because the scrollbar's Minimum is
        /// 1, value v maps to entry v - 1. Values past the count, reachable because Maximum
        /// includes LargeChange, are clamped. Example: value 7 of 45 entries gives "0007/0045".
        /// With no entries, only the label updates.
        /// </summary>
        private void OnScrollChanged(object sender, EventArgs e)
        {
            if (_scrollbar.Value > _logentries.Count)
                _scrollbar.Value = _logentries.Count;

            _lblLogCount.Text = _scrollbar.Value.ToString().PadLeft(4, '0') + "/" + _logentries.Count.ToString().PadLeft(4, '0');

            if (_logentries.Count > 0)
            {
                CfmLogEntry entry = _logentries[_scrollbar.Value - 1];

                // Log entries load straight into the pages, not into the working copies.
                LoadValues(entry.ChannelSettings, entry.HardwareSettings, entry.DeviceSettings);

                // The record date and ID are kept for the CSV export header.
                _logRecDate = entry.DateTime.ToString("yyyy-MMM-dd hh:mm:ss tt");
                _logEntryId = entry.Id;
            }
        }

        #endregion

        /// <summary>
        /// Set when a file has been loaded. OnSave then treats every settings item as changed, and
        /// a fully successful save clears it.
        /// </summary>
        public bool IsModifiedByFile { get; set; }

	    /// <summary>
	    /// Loads a .profile or .settings file into the pages for the current channel. With an
	    /// interop mode on, a profile already loaded on the first channel needs confirmation. The
	    /// loaded values go only into the pages and the IO controller, and reach the working copies
	    /// when OnSave flushes the current channel.
	    /// </summary>
	    private void OnLoadConfig(object sender, EventArgs e)
        { 
            if (ForceViewRegistry.Interop)
            {
                if (!string.IsNullOrEmpty(Interop.IsProfileLoaded(_model.Channels[0]))
                    && Interop.LoadProfileAnyways() != DialogResult.Yes)
                {
                    return;
                }
            }
            else if (ForceViewRegistry.Interop2)
            {
                if (!string.IsNullOrEmpty(Interop2.IsProfileLoaded(_model.Channels[0]))
                    && Interop2.LoadProfileAnyways() != DialogResult.Yes)
                {
                    return;
                }
            }

            string caption = Program.RM.GetString("set_LoadConfig");
            string message = Program.RM.GetString("msg_LoadConfigSetting");
            // The channel number shown is _previousIndex + 1, so it is 0 when no channel has been
            // loaded.
            message = string.Format("{0} {1}", message, _previousIndex + 1);

            if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return;
            }

            ushort chan = (ushort)(_previousIndex + 1);

            Program.OpenFileDialog.Filter = "Profile/Configuration File|*.profile;*.settings";
            Program.OpenFileDialog.InitialDirectory = Program.Settings.ProfileFolder;
            Program.OpenFileDialog.FileName = string.Empty;

            if (Program.OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                IChannelSettings cs;
                HardwareSettings hs;
                IDeviceSettings ds;
                ICurveResponse curve;
                string chanProfile;
                InputSettingsResponse[] inputSettings;
                OutputSettingsResponse[] outputSettings;

                CfmFiles.LoadSettings(Program.OpenFileDialog.FileName, chan, out chanProfile, 
                    out curve, out cs, out hs, out ds, out inputSettings, out outputSettings);

                // A CfmIo accepts only ChannelSettingsNT. Any other file is rejected before
                // anything changes.
                if (_model.CfmType == CfmType.CfmIo && !(cs is ChannelSettingsNT))
                {
                    CfmMessages.WrongTypeSettings();
                    return;
                }

                IsModifiedByFile = true;
                LoadValues(cs, hs, ds);

                if (_iocontroller != null)
                {
                    // The IO controller gets a one-element channel array holding the loaded
                    // settings.
                    _iocontroller.LoadValues(inputSettings, outputSettings, new[] {cs});
                }

                // Any file name containing .profile also gets the incomplete-file notice.
                if (Program.OpenFileDialog.FileName.Contains(".profile"))
                {
                    CfmMessages.ProfileFileIncomplete();
                }

                CfmMessages.SettingsLoaded();
            }
        }

		/// <summary>
		/// Saves the current channel to a file. UpdateValues first flushes the pages into that
		/// channel's copies, so unsaved edits are included. An out-of-range _previousIndex falls
		/// back to channel 0.
		/// </summary>
		private void OnSaveConfig(object sender, EventArgs e)
		{
            string caption = Program.RM.GetString("set_SaveConfig");
            string message = Program.RM.GetString("msg_SaveConfigSetting");
            message = string.Format("{0} {1}", message, _previousIndex + 1);

            if(MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                MessageBoxDefaultButton.Button1) == DialogResult.No)
            {
                return;
            }

            Program.SaveFileDialog.Filter = "CFM Settings File|*.settings|Profile File|*.profile";
            Program.SaveFileDialog.FileName = string.Empty;
            Program.SaveFileDialog.InitialDirectory = Program.Settings.ProfileFolder;

            if (Program.SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                int chanIndex = _previousIndex;
                if(chanIndex < 0 || chanIndex >= _cs.Length)
                {
                    chanIndex = 0;
                }

                UpdateValues(_cs[chanIndex], _hs[chanIndex], _ds);

                // A name containing .settings gets the full set: learn curve, channel, hardware
                // and device settings, plus the device's input and output settings for a CfmIo.
                // Any other name is saved as a profile that holds only the channel settings.
                if (Program.SaveFileDialog.FileName.Contains(".settings"))
                {
                    ICurveResponse curve = _model.Channels[chanIndex].Memory.LearnCurve;
                    if (_model.CfmType == CfmType.CfmIo)
                    {
                        InputSettingsResponse[] input = _model.Memory.InputSettings;
                        OutputSettingsResponse[] output = _model.Memory.OutputSettings;

                        CfmFiles.SaveSettings(Program.SaveFileDialog.FileName, 
                            _model.CfmType, curve, _cs[chanIndex], _hs[chanIndex], 
                            _ds, input, output);
                    }
                    else
                    {
                        CfmFiles.SaveSettings(Program.SaveFileDialog.FileName, 
                            _model.CfmType, curve, _cs[chanIndex], _hs[chanIndex], _ds);
                    }
                }
                else
                {
                    CfmMessages.ProfileFileIncomplete();
                    CfmFiles.SaveSettings(Program.SaveFileDialog.FileName, _model.CfmType, 
                        _cs[chanIndex]);
                }

                CfmMessages.SettingsSaved();
            }
		}

        /// <summary>
        /// Writes a header with the log file, export time, channel number (1-based) and the log
        /// record last shown. It then writes one section per page in _settings and, when there is
        /// an IO tab, one per input, output and interface controller.
        /// </summary>
        private void OnExportCsv(object sender, EventArgs e)
        {
            Program.SaveFileDialog.Filter = "Comma Separated Value|*.csv";
            Program.SaveFileDialog.FileName = "";

            if (Program.SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (StreamWriter sw = new StreamWriter(Program.SaveFileDialog.FileName))
                {
                    sw.WriteLine("ForceView2 (version {0})", "2.3.4.5");
                    sw.WriteLine("Channel settings exported from log file: {0}", _logFilePath);
                    sw.WriteLine("Export Date: {0}", DateTime.Now.ToString("yyyy-MMM-dd hh:mm:ss tt"));
                    sw.WriteLine();
                    sw.WriteLine("Channel Number, {0}", Channel + 1);
                    sw.WriteLine("Log record ID, {0}", _logEntryId);
                    sw.WriteLine("Log record Date, {0}", _logRecDate);
                    sw.WriteLine();

                    foreach (IController controller in _settings)
                    {
                        string[,] values = controller.Controller.Export();

                        ExportCsvWriter(controller.Controller.ToString(), sw, values);
                    }

                    if (_iocontroller != null)
                    {
                        foreach (var controller in _iocontroller.InputControllers)
                        {
                            string[,] values = controller.Export();

                            ExportCsvWriter(controller + " " + controller.Number, sw, values);
                        }

                        foreach (var controller in _iocontroller.OutputControllers)
                        {
                            string[,] values = controller.Export();

                            ExportCsvWriter(controller + " " + controller.Number, sw, values);
                        }

                        foreach (var controller in _iocontroller.InterfaceControllers)
                        {
                            string[,] values = controller.Export();

                            ExportCsvWriter(controller + " " + controller.Number, sw, values);
                        }
                    }
                }

                CfmMessages.SettingsCsvExported();
            }
        }

        /// <summary>
        /// Writes a header line, then one quoted pair per row from columns 0 and 1. Rows are
        /// counted as Length / Rank, and Rank is 2 for string[,], so this equals the row count when
        /// each row has two columns: a 3×2 array gives 6 / 2 = 3.
        /// </summary>
        private static void ExportCsvWriter(string header, StreamWriter sw, string[,] values)
        {
            sw.Write("-------------- ");
            sw.Write(header);
            sw.WriteLine(" --------------");
            for (int i = 0; i < values.Length / values.Rank; i++)
            {
                sw.Write("\"");
                sw.Write(values[i, 0]);
                sw.Write("\",\"");
                sw.Write(values[i, 1]);
                sw.WriteLine("\"");
            }
            sw.WriteLine();
        }

        /// <summary>
        /// Disposes only fonts that no other control in the set uses. Example: siblings A and B
        /// sharing font F give IndexOf 0 and LastIndexOf 1, so neither disposes F. The enumerable
        /// is walked twice, so it must yield the same controls both times.
        /// </summary>
        internal static void DisposeFonts(System.Collections.IEnumerable controls)
        {
            var fonts = new List<Font>();
            foreach (Control c in controls)
            {
                fonts.Add(c.Font);
            }
            foreach (Control c in controls)
            {
                // Fonts still shown by the parent or a sibling are left to the garbage collector.
                if ((c.Parent == null || c.Font != c.Parent.Font) && fonts.IndexOf(c.Font) == fonts.LastIndexOf(c.Font)) c.Font.Dispose();
            }
        }

        /// <summary>
        /// Assigns the same Font instance to every control given.
        /// </summary>
        internal static void SetFonts(Font f, System.Collections.IEnumerable controls)
        {
            foreach (Control c in controls)
            {
                c.Font = f;
            }
        }
        #region Help

        /// <summary>
        /// Shows context help for the control under the mouse. With the IO tab (the last tab)
        /// selected, the search starts at that tab, otherwise at the current settings page, and
        /// GetControlAt drills down to the deepest child. A control's Tag is its help key. The help
        /// text, with literal \n sequences turned into line breaks, shows in a borderless popup at
        /// the mouse, with a picture for some keys.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Control c;
            if (_iocontroller != null && _tabChannels.SelectedTab == _tabChannels.TabPages[_tabChannels.TabCount - 1])
            {
                c = GetControlAt(_tabChannels.SelectedTab, hlpevent.MousePos);
            }
            else
            {
                c = GetControlAt(_previousControl.Controller.ParentControl, hlpevent.MousePos);
            }

            // A null Tag or a key with no text falls through to the standard popup saying no help
            // was found.
            if (c.Tag != null && HelpRM.GetString(c.Tag.ToString()) != null)
            {
                string help = c.Tag.ToString();
                string helpText = HelpRM.GetString(help);
                helpText = helpText.Replace("\\n", "\n");

                Form form = new Form();
                form.ShowInTaskbar = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.StartPosition = FormStartPosition.Manual;
                form.Location = hlpevent.MousePos;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                Label label = new Label();
                // Label width is capped at 400 pixels, so long text wraps.
                label.Font = new Font(Font.Name, 10);
                label.BorderStyle = BorderStyle.FixedSingle;
                label.AutoSize = true;
                label.MaximumSize = new Size(400, 1000);
                label.Text = helpText;

                PictureBox img = null;

                switch (help)
                {
                    case "set_SA_HR":
                        {
                            img = new PictureBox();
                            img.Image = ImgHelpSignatureAnalysisHR;
                            img.SizeMode = PictureBoxSizeMode.AutoSize;
                        };
                        break;

                    case "set_SA_VR":
                        {
                            img = new PictureBox();
                            img.Image = ImgHelpSignatureAnalysisVR;
                            img.SizeMode = PictureBoxSizeMode.AutoSize;
                        };
                        break;

                    // These keys share the capture picture, stretched to 400×250.
                    case "RT_PreTrigger":
                    case "set_MI_Duration":
                    case "set_SC_StartLevel":
                        {
                            img = new PictureBox();
                            img.Image = ImgHelpSignatureCapture;
                            img.SizeMode = PictureBoxSizeMode.StretchImage;
                            img.Size = new Size(400, 250);
                        };
                        break;
                }

                if (img != null)
                {
                    // When there is a picture, the label and image stack top to bottom in a panel.
                    FlowLayoutPanel panel = new FlowLayoutPanel();
                    panel.BorderStyle = BorderStyle.FixedSingle;

                    panel.AutoSize = true;
                    panel.FlowDirection = FlowDirection.TopDown;

                    panel.Controls.Add(label);
                    panel.Controls.Add(img);

                    panel.Parent = form;
                }
                else
                {
                    label.Parent = form;
                }

                form.Show();

                // The popup disposes itself when it loses focus.
                form.LostFocus += DisposeHelpForm;
            }
            else
            {
                Help.ShowPopup(c, "No help topics found associated with this topic.", hlpevent.MousePos);
            }

		    // Any help request ends the Help-button highlighting on the current page at once.
		    _timerResetColors.Stop();
		    SetAllControlForeColors(_previousControl.Controller.ParentControl, SystemColors.ControlText);
		}

        /// <summary>
        /// Disposes the sender, which is the popup form from OnHelpRequested.
        /// </summary>
        private static void DisposeHelpForm(object sender, EventArgs e)
        {
            ((IDisposable)sender).Dispose();
        }

        /// <summary>
        /// Converts the screen point into each control's client coordinates and descends until no
        /// child lies under it. It returns that deepest control, or control itself when the point
        /// is over no child.
        /// </summary>
        private static Control GetControlAt(Control control, Point point)
        {
            Control child = control.GetChildAtPoint(control.PointToClient(point));

            if (child == null)
            {
                return control;
            }

            return GetControlAt(child, point);
        }

		/// <summary>
		/// On its single tick, stops the timer and then restores the default text colour on every
		/// control of the form.
		/// </summary>
		private void TimerResetColors(object sender, EventArgs e)
		{
		    _timerResetColors.Stop();
		    SetAllControlForeColors(this, SystemColors.ControlText);
		}

		/// <summary>
		/// Highlights every control on the current page that has help text, and starts the
		/// five-second timer that undoes it.
		/// </summary>
		private void OnHelpButtonClicked(object sender, CancelEventArgs e)
		{
		    _timerResetColors.Start();
		    SetAllControlForeColors(_previousControl.Controller.ParentControl, SystemColors.Highlight);
		}

		/// <summary>
		/// Walks all descendants depth first. A control gets the colour only if its Tag maps to
		/// help text that is non-empty and not ".", so a Tag whose text is "." keeps its colour.
		/// </summary>
		private void SetAllControlForeColors(Control control, Color color)
		{
		    foreach (Control child in control.Controls)
		    {
		        SetAllControlForeColors(child, color);
		    }

		    if (control.Tag != null)
		    {
		        string help = HelpRM.GetString(control.Tag.ToString());

		        if (!string.Equals(help, ".") && !string.IsNullOrEmpty(help))
		        {
		            control.ForeColor = color;
		        }
		    }
		}

        #endregion

        #endregion
    }
}

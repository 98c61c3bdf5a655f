/*
 * Models one measuring channel of a CfmDeviceModel. It sends channel-level instructions over the
 * model's connection and caches the parsed replies in a live ChannelMemory. It also turns incoming
 * curves into a curve image and three trend graphs (peak, H-region, V-region). Each new run cycle
 * is cloned into a snapshot, kept in a rolling list of at most MemoryCount entries and appended to
 * the trends. While the model is logging, that snapshot is also written to the logger and fed into
 * batch statistics. Log viewing runs the other way: RefreshToLog pushes a chosen LoggedEntries
 * item back into the display, the trends and live memory. SetMode turns mode transitions into the
 * Learned, LearnFailed, Run and RunFailed events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.Imaging;
using Talrenix.PcControls;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Library {
  /// <summary>
  /// Most device and parse members use the internal _model field directly, so a channel has to be
  /// attached to its CfmDeviceModel before they are called; only Connected, and parts of
  /// EnabledTrends and Translate, check the model for null.
  /// </summary>
  public class CfmChannel : IDisposable, ITranslatable {
    public event TypedEventHandler<Object> ObjectParsed;
    public event TypedEventHandler<Object> ObjectParsedInvoked;
    public event EventHandler Disposed;

    public event EventHandler Learned;
    public event EventHandler LearnFailed;

    public event EventHandler Run;
    public event EventHandler RunFailed;

    /// <summary>
    /// Caps the rolling snapshot list, sets the window GetMemoryCollection returns and the initial
    /// capacity of the batch list, and bounds the classification window in
    /// UpdateTrendClassification.
    /// </summary>
    public const int MemoryCount = 20;
    /// <summary>
    /// Holds the sum of TargPeakConv over non-deleted batch samples, not a mean; MeanPeakValue
    /// divides it by AtcSampleCount when read.
    /// </summary>
    private int _meanPeakVal;
    private int _maxPeakVal;
    /// <summary>
    /// Sentinel start value, so any smaller ActPeak from the first counted sample replaces it;
    /// ATC_Reset and each recomputation restore it, and with no samples MinPeakValue reports it
    /// unchanged.
    /// </summary>
    private int _minPeakVal = 999999;
    private int _minHRVal;
    private int _maxHRVal;
    private int _minVRVal;
    private int _maxVRVal;

    /// <summary>
    /// Batch samples in arrival order. Deletion only sets IsMarkedDelete, so positions stay stable
    /// for DeleteATCCurveSample, while counts and statistics skip flagged entries.
    /// </summary>
    private List<ATCLogData> _listAtcCurveResp = new List<ATCLogData>(CfmChannel.MemoryCount);

    /// <summary>
    /// One batch sample: the log id it was recorded under, its run curve and a soft-delete flag.
    /// </summary>
    public class ATCLogData {
      public int LogID;
      public bool IsMarkedDelete = false;
      public ICurveResponse curve;
    }

    public float MeanPeakValue {
      get {
        // Example: samples with TargPeakConv 100, 110 and 120 leave a sum of 330 and give 110.0;
        // with no counted samples it returns 0 instead of dividing by zero.
        int count = this.AtcSampleCount;
        if(count > 0)
          return ((float)this._meanPeakVal/(float)count);
        return 0;
      }
    }

    public int MaxPeakValue {
      get {
        return this._maxPeakVal;
      }
    }
    public int MinPeakValue {
      get {
        return this._minPeakVal;
      }
    }
    public int MaxHRValue {
      get {
        return this._maxHRVal;
      }
    }
    public int MinHRValue {
      get {
        return this._minHRVal;
      }
    }
    public int MaxVRValue {
      get {
        return this._maxVRVal;
      }
    }
    public int MinVRValue {
      get {
        return this._minVRVal;
      }
    }

    /// <summary>
    /// Walks the whole list on every read and counts only unflagged samples; ATCStatisticsUpdate
    /// compares this with BatchValue to detect the end of a batch.
    /// </summary>
    public int AtcSampleCount {
      get {
        int c = 0;
        foreach(ATCLogData log in this._listAtcCurveResp) {
          if(log.IsMarkedDelete == false)
            c++;
        }
        return c;
      }
    }

    /// <summary>
    /// Any value above zero switches on sample collection in ATCStatisticsUpdate and marks logged
    /// snapshots with IsATCMode; the recomputation waits until the counted samples equal this
    /// value.
    /// </summary>
    public int BatchValue {
      get;
      set;
    }

    public float ATC_PeakTolU {
      get;
      set;
    }
    public float ATC_PeakTolL {
      get;
      set;
    }
    public float ATC_RegionHTolU {
      get;
      set;
    }
    public float ATC_RegionHTolL {
      get;
      set;
    }
    public float ATC_RegionVTolU {
      get;
      set;
    }
    public float ATC_RegionVTolL {
      get;
      set;
    }

    public bool IsLogAnalysis {
      get;
      set;
    }

    public bool IsATCArgsValid {
      get;
      set;
    }

    #region Properties

    public CurveImage CurveImage {
      get { return _curve; }
    }
    public IList<TrendGraph> Trends {
      get { return _trends; }
    }
    public List<CfmLogEntry> LoggedEntries {
      get { return _logged; }
    }
    public CfmChannelRegistry Registry {
      get { return _registry; }
    }
    public ChannelMemory Memory {
      get { return _memory; }
    }
    /// <summary>
    /// Newest snapshot stored by the curve parser, or null before any has been kept.
    /// </summary>
    public ChannelMemory MemoryPeek {
      get {
        if(_memlist.Count == 0)
          return null;
        return _memlist[_memlist.Count - 1];
      }
    }

    public byte Number {
      get { return _number; }
    }
    public Connection Connection {
      get { return _model.Connection; }
    }
    public bool Connected {
      // Checks the model for null first, whereas Connection dereferences it directly.
      get { return _model != null && _model.Connected; }
    }
    public CfmDeviceModel CfmModel {
      get { return _model; }
    }
    public bool IgnoreDraw {
      get { return _ignoredraw; }
      set { _ignoredraw = value; }
    }

    public bool IsCalibrated {
      get;
      set;
    }

    public bool IsBasicMode {
      get;
      set;
    }

    public uint CycleCount {
      get;
      set;
    }

    public string ProfileName {
      get;
      set;
    }

    public int UserGrossChgLimit {
      get;
      set;
    }
    #endregion

    #region Fields

    /// <summary>
    /// Entries used for log viewing, indexed from 0; RefreshToLog, ReOrderLoggedData and Translate
    /// read it.
    /// </summary>
    private List<CfmLogEntry> _logged = new List<CfmLogEntry>();
    /// <summary>
    /// Rolling list of run snapshots, trimmed from the front so it never exceeds MemoryCount.
    /// </summary>
    private List<ChannelMemory> _memlist = new List<ChannelMemory>();
    /// <summary>
    /// Always three slots, filled in InitializeCurveAndTrends in the order peak, H-region,
    /// V-region.
    /// </summary>
    private TrendGraph[] _trends = new TrendGraph[3];
    private ChannelMemory _memory = new ChannelMemory();
    private CurveImage _curve;
    /// <summary>
    /// Copied from the model by SetConnection and sent after a successful ClearCounters.
    /// </summary>
    internal Instruction _flashBurnInstruction;
    internal CfmChannelRegistry _registry;
    internal CfmDeviceModel _model;
    private byte _number;
    private bool _ignoredraw;
    private bool _disposed;

    /// <summary>
    /// Mode of the previous snapshot seen by the curve parser; used to recognise the first NoLearn
    /// cycle after learning.
    /// </summary>
    private Mode _prevMode = Mode.NoLearn;
    /// <summary>
    /// Kept apart from _prevMode: only SetMode updates it, and only on triggered calls, to detect
    /// the transitions that raise events.
    /// </summary>
    Mode _previousmode = Mode.NoLearn;

    /// <summary>
    /// Per-log classification entries; null until InitializeDataClassArray runs, and the index
    /// accessors and UpdateTrendClassification use it without a null check.
    /// </summary>
    private List<DataClass> _listClassEntry;
    #endregion

    #region Initialization/Disposal

    public CfmChannel(byte number) : this(number, false, null) { }

    public CfmChannel(byte number, bool isLogAnalysisMode, CurveImage curve) {
      _number = number;
      ProfileName = "";
      // Has to be set before InitializeCurveAndTrends, which copies it into each trend state.
      IsLogAnalysis = isLogAnalysisMode;
      InitializeCurveAndTrends(curve);
      // Applies the registry colours. Translate then sets trend titles and enablement, but only
      // when a resource manager is available.
      SetColors(CfmColorRegistry.CurveColors, CfmColorRegistry.ThumbColors, CfmColorRegistry.TrendColors);
      if(CfmOps.RM != null)
        Translate(CfmOps.RM, ResourceManager.CultureInfo);
    }

    /// <summary>
    /// Has an event-handler signature and expects the sender to be a CfmDeviceModel, whose flash
    /// burn instruction it copies for ClearCounters.
    /// </summary>
    internal void SetConnection(Object o, EventArgs e) {
      _flashBurnInstruction = (o as CfmDeviceModel)._flashBurnInstruction;
    }

    public void InitializeDataClassArray(int size) {
      // Fills every slot with a placeholder whose class name is empty, so SetLogDataClass can
      // overwrite any index from 0 to size-1.
      this._listClassEntry = new List<DataClass>(size);
      for(int i = 0; i < size; i++) {
        this._listClassEntry.Add(new DataClass() { ClassName = String.Empty });
      }
    }

    public void SetLogDataClass(int index, DataClass dataClass) {
      this._listClassEntry[index] = dataClass;
    }

    /// <summary>
    /// sampleIndex is a position in the batch list, not a LogID. Returns false when out of range or
    /// already flagged. Statistics are not recomputed here; only AtcSampleCount changes until
    /// ATCStatisticsUpdate next recomputes.
    /// </summary>
    public bool DeleteATCCurveSample(int sampleIndex) {
      if(sampleIndex < 0 || sampleIndex >= this._listAtcCurveResp.Count)
        return false;
      if(this._listAtcCurveResp[sampleIndex].IsMarkedDelete)
        return false;
      this._listAtcCurveResp[sampleIndex].IsMarkedDelete = true;
      return true;
    }

    public List<DataClass> GetLogDataClassArray() {
      return this._listClassEntry;
    }
    /// <summary>
    /// logID is used directly as an index into the classification list.
    /// </summary>
    public DataClass GetLogDataClass(int logID) {
      return this._listClassEntry[logID];
    }

    /// <summary>
    /// _disposed makes repeated calls do nothing. Control disposal goes through DisposeInvoked,
    /// which may run later on the UI thread.
    /// </summary>
    public void Dispose() {
      if(_disposed)
        return;
      _disposed = true;
      _logged.Clear();
      DisposeInvoked();
      ObjectParsed = null;
      ObjectParsedInvoked = null;
      Learned = null;
      GC.SuppressFinalize(this);
    }
    private void DisposeInvoked() {
      // When CfmOps.Control needs an invoke, this re-queues itself with BeginInvoke and returns,
      // so the curve, the trends and the Disposed event are handled asynchronously on that
      // control's thread.
      if(CfmOps.Control != null && CfmOps.Control.InvokeRequired) {
        CfmOps.Control.BeginInvoke((ThreadStart)DisposeInvoked);
        return;
      }
      _curve.Dispose();
      foreach(TrendGraph g in _trends)
        g.Dispose();
      if(Disposed != null) {
        Disposed(this, null);
        // Cleared after firing, so Disposed is raised at most once.
        Disposed = null;
      }
    }

    public override string ToString() {
      return _model + " :: " + Number;
    }

    /// <summary>
    /// The trend order fixed here is relied on by OnTrendColorsChanged, DrawAllTrends,
    /// SetLogTrendTargets, EnabledTrends and Translate.
    /// </summary>
    private void InitializeCurveAndTrends(CurveImage curve) {
      // curve
      if(curve == null) {
        // Without a supplied curve, a 100 by 100 image is created for this channel.
        curve = new CurveImage(this);
        curve.Size = new Size(100, 100);
      }
      _curve = curve;
      // These decorators stay for the channel's lifetime; mode, holding and poll-status overlays
      // are later added to and removed from the same Decorators list.
      _curve.PreDecorators += CurveDecorators.DrawSampleStartStopLines;
      _curve.Decorators += CurveDecorators.DrawErrorMessage;
      _curve.Decorators += CurveDecorators.DrawPeakText;
      _curve.Decorators += CurveDecorators.DrawHRText;
      _curve.Decorators += CurveDecorators.DrawVRText;
      _curve.Decorators += CurveDecorators.DrawRegionIndicators;
      // target trend
      CfmTrendGraphState state;
      // The peak trend plots raw values as a band strip, while the two region trends are
      // normalised waveforms. All three start with drag limits of 10 to 990, and the curve parser
      // later narrows the peak ones.
      TrendGraph t = new TrendGraph(state = new CfmTrendGraphState(CfmTrendGraphType.Peak), "PEAK");
      t.SetTitleBackgroundColour(Color.Gray);
      t.TrendGraphType = TrendGraphType.BandStrip;
      t.IsDataNormalised = false;
      t.IsPeakTrend = true;
      t.Decorators += CfmTrendGraphDecorators.DrawPeakRegionAxis;
      t.SetDragLimits(10, 990, 10, 990);
      _trends[0] = t;
      // h region%
      t = new TrendGraph(new CfmTrendGraphState(CfmTrendGraphType.HRegion), "H-REGION");
      t.SetTitleBackgroundColour(Color.Gray);
      t.TrendGraphType = TrendGraphType.WaveForm;
      t.IsDataNormalised = true;
      t.Decorators += CfmTrendGraphDecorators.DrawYRegionAxis;
      t.SetDragLimits(10, 990, 10, 990);
      _trends[1] = t;
      // v region%
      t = new TrendGraph(new CfmTrendGraphState(CfmTrendGraphType.VRegion), "V-REGION");
      t.SetTitleBackgroundColour(Color.Gray);
      t.TrendGraphType = TrendGraphType.WaveForm;
      t.IsDataNormalised = true;
      t.Decorators += CfmTrendGraphDecorators.DrawYRegionAxis;
      t.SetDragLimits(10, 990, 10, 990);
      _trends[2] = t;
      // decorators
      foreach(TrendGraph t2 in _trends) {
        t2.Decorators += TrendGraphDecorators.DrawToleranceLines;
        t2.Decorators += TrendGraphDecorators.DrawLowerTicks;
        t2.Decorators += TrendGraphDecorators.DrawUpperTicks;
        t2.Decorators += CfmTrendGraphDecorators.DrawSigmaFailLines;
        t2.Decorators += CfmTrendGraphDecorators.DrawInsulationFailLines;
        var state2 = t2.State as TrendGraphState;
        // The old Y-axis font is disposed before being replaced, releasing its GDI resources.
        state2.Fonts.YAxis.Dispose();
        state2.Fonts.YAxis = new Font(FontFamily.GenericSansSerif, 6f, FontStyle.Regular);
        state2.Parameters.SeperatorSpace = 22;
        state2.IsLogAnalysis = IsLogAnalysis;
        // Keeps the curve's background colour for each region in step with the matching trend's
        // background.
        state2.ColorsChanged += OnTrendColorsChanged;
      }
    }

    /// <summary>
    /// Reads the colour from the trend at a fixed index rather than from the sender, so it depends
    /// on the order set in InitializeCurveAndTrends.
    /// </summary>
    void OnTrendColorsChanged(Object sender, EventArgs e) {
      var state = sender as TrendGraphState;
      if(state == null)
        return;
      switch((state as CfmTrendGraphState).GraphType) {
        case CfmTrendGraphType.Peak:
          _curve.BgPeakColor = (this._trends[0].State as TrendGraphState).Colors.Background;
          break;
        case CfmTrendGraphType.HRegion:
          _curve.BgHrColor = (this._trends[1].State as TrendGraphState).Colors.Background;
          break;
        case CfmTrendGraphType.VRegion:
          _curve.BgVrColor = (this._trends[2].State as TrendGraphState).Colors.Background;
          break;
      }
    }

    #endregion

    #region Window Descending

    public void BringToFront() {
      _curve.BringToFront();
      foreach(TrendGraph t in _trends)
        t.BringToFront();
    }

    public void UpdateTrendClassification(int index) {
      // Shows a window of at most MemoryCount class entries ending at index. Example: with 50
      // entries and index 30, set is 20 and offset 11, so entries 11 to 30 are shown. With index 5
      // the offset is clamped to 0 and entries 0 to 19 are shown. index has to stay below the list
      // count, otherwise GetRange throws.
      int set = CfmChannel.MemoryCount > this._listClassEntry.Count ? this._listClassEntry.Count : CfmChannel.MemoryCount;
      int offset = index - (set - 1);
      if(offset < 0)
        offset = 0;

      foreach(TrendGraph t in _trends) {
        (t.State as TrendGraphState).DataClassification = this._listClassEntry.GetRange(offset, set);
        t.Invalidate();
      }
    }

    /// <summary>
    /// Rebuilds _logged in the order of listIDs by matching each id against entry Id. Ids with no
    /// matching entry are left out, so the list can shrink. number goes to RefreshToLog when
    /// refresh is set.
    /// </summary>
    public void ReOrderLoggedData(List<int> listIDs, int number, bool refresh) {
      List<CfmLogEntry> newList = new List<CfmLogEntry>(listIDs.Count);
      for(int i = 0; i < listIDs.Count; i++) {
        var toReplaceId = listIDs[i];
        var toReplace = new CfmLogEntry();
        foreach(var l in _logged) {
          if(l.Id == toReplaceId) {
            toReplace = l;
            newList.Add(toReplace);
            break;
          }
        }
      } //O(n^2), could use a node container if efficiency becomes an issue but highly unlikely we will have over 1000 entries and its a trade off with space complexity
      _logged.Clear();
      _logged.AddRange(newList);
      if(refresh)
        RefreshToLog(number);
    }

    public void ReOrderClassData(List<int> listIDs) {
      // Returns early if InitializeDataClassArray has not run. The result has exactly one slot per
      // id; a slot whose id matches no existing LogId keeps a fresh default DataClass.
      if(_listClassEntry == null)
        return;
      List<DataClass> newList = new List<DataClass>(listIDs.Count);

      // prefil new list to accomodate the required data classes
      for(int i = 0; i < listIDs.Count; i++) {
        newList.Add(new DataClass());
      }
      // accumulate a populated new list
      for(int i = 0; i < listIDs.Count; i++) {
        var toReplaceId = listIDs[i];
        foreach(var l in _listClassEntry) {
          if(l.LogId == toReplaceId) {
            // Copies the fields into the prefilled slot, so the rebuilt list holds new objects
            // rather than the old instances.
            newList[i].ClassColour = l.ClassColour;
            newList[i].ClassName = l.ClassName;
            newList[i].ClassID = l.ClassID;
            newList[i].LogId = l.LogId;
            break;
          }
        }
      } //O(n^2), could use a node container if efficiency becomes an issue but highly unlikely we will have over 1000 entries and its a trade off with space complexity

      _listClassEntry.Clear();
      _listClassEntry.AddRange(newList);
    }

    /// <param name="maxNumber">Last log number visible in trend (e.g: 100)</param>
    private void DrawSingleTrend(int index, List<TrendGraphReading> range, int maxNumber) {
      TrendGraph g = _trends[index];
      g.SetRange(range, maxNumber);
      g.Refresh();
    }

    /// <param name="maxNumber">Last log number visible in trend (e.g: 100)</param>
    private void DrawAllTrends(int maxNumber) {
      // The peak trend's ReadingCount sets the window for all three trends. Example: ReadingCount
      // 50 and maxNumber 100 give fromIndex 50 and 50 readings, while maxNumber 30 gives fromIndex
      // 0 and 30 readings.
      TrendGraphState s = _trends[0].State as TrendGraphState;
      int requiredReadingCount = s.Parameters.ReadingCount;
      int fromIndex = maxNumber - requiredReadingCount;
      if(fromIndex < 0) {
        fromIndex = 0;
        requiredReadingCount = maxNumber;
      }
      DrawSingleTrend(0, CfmOps.GetPeakTrendRange(_logged, fromIndex, requiredReadingCount), maxNumber);
      DrawSingleTrend(1, CfmOps.GetHRTrendRange(_logged, fromIndex, requiredReadingCount), maxNumber);
      DrawSingleTrend(2, CfmOps.GetVRTrendRange(_logged, fromIndex, requiredReadingCount), maxNumber);
    }

    public void EnableTrends(IChannelSettings cs) {
      // Enablement follows only the gross-analysis flag of the given settings.
      CfmOps.UpdateEnabledTrends(cs.GrossAnaEnabled, _trends);
    }

    /// <summary>
    /// <para>Sets the target lines for the given log response on all 3 trends.</para>
    /// </summary>
    public void SetLogTrendTargets(IChannelResponses responses) {
      CfmOps.SetPeakTargets(_trends[0], responses);
      CfmOps.SetHRTargets(_trends[1], responses);
      CfmOps.SetVRTargets(_trends[2], responses);
      // Each trend state also keeps the responses object itself for its own drawing.
      foreach(TrendGraph t in _trends) {
        ((CfmTrendGraphState)t.State).ChannelResponses = responses;
      }
    }
    #endregion

    #region Operations

    /// <summary>
    /// Executes the ClearCounters command and burns memory
    /// </summary>
    public bool ClearCounters() {
      // The flash burn is sent only after the clear succeeds, and its own result is ignored.
      // Unlike most operations below, exceptions here are not caught.
      Instruction i = InstructionGenerator.ClearCounters(_model.ProtocolStyle, _number);
      if(CommHandlers.Process(Connection, i)) {
        CommHandlers.Process(Connection, _flashBurnInstruction);
        return true;
      }
      return false;
    }

    public bool ReadCurve(Mode mode) {
      // Any exception is caught and reported the same way as a failed Process call, by returning
      // false; the read and write methods below follow this pattern with false or null.
      try {
        Instruction i = InstructionGenerator.ReadLastCurve(_model.ProtocolStyle, _number, mode);
        return CommHandlers.Process(Connection, i);
      } catch { }
      return false;
    }

    public IChannelSettings ReadChannelSettings() {
      try {
        Instruction i = InstructionGenerator.ReadChannelSettings(_model.ProtocolStyle, _model.CfmType, _number);
        if(CommHandlers.Process(Connection, i)) {
          // After processing, the parsed response is carried in the instruction's Tag. The
          // settings are cached in live memory, where the curve parser reads AdcFullScaleValueRaw
          // and the peak tolerances.
          IChannelSettings cs = (i.Tag as ChannelSettingsResponse).Settings;
          _memory.ChannelSettings = cs;
          return cs;
        }
      } catch { }
      return null;
    }

    public HardwareSettings ReadHardwareSettings() {
      try {
        Instruction i = InstructionGenerator.ReadHardwareConfig(_model.ProtocolStyle, _number);
        if(CommHandlers.Process(Connection, i)) {
          HardwareSettings settings = (i.Tag as HardwareConfigResponse).Settings;
          _memory.HardwareSettings = settings;
          return settings;
        }
      } catch { }
      return null;
    }

    public bool ReadMode() {
      try {
        Instruction i = InstructionGenerator.ReadMode(_model.ProtocolStyle, _number);
        if(CommHandlers.Process(Connection, i)) {
          // Caches the returned mode in live memory; the curve parser reads it through cloned
          // snapshots.
          _memory.Mode = i.Tag as ModeResponse;
          return true;
        }
      } catch { }
      return false;
    }

    public bool Learn() {
      try {
        // Writes Learn mode, then stores the mode response the device returns rather than assuming
        // Learn.
        var i = InstructionGenerator.WriteMode(_model.ProtocolStyle, _number, Mode.Learn);
        if(CommHandlers.Process(Connection, i)) {
          _memory.Mode = i.Tag as ModeResponse;
          return true;
        }
      } catch { }
      return false;
    }

    public ValidationModeResponse ReadValidationMode() {
      try {
        var i = InstructionGenerator.ReadValidationMode(_model.ProtocolStyle, _number);
        if(CommHandlers.Process(Connection, i)) {
          return i.Tag as ValidationModeResponse;
        }
      } catch { }
      return null;
    }

    /// <summary>
    /// Skipped while IgnoreDraw is set; otherwise updates the mode decorators and raises transition
    /// events through SetMode.
    /// </summary>
    internal void IncomingParseInvoked(ModeResponse mr) { if(!_ignoredraw) SetMode(mr, true); }
    /// <summary>
    /// Applies the basic-mode flag to every channel of the model, not just this one. Each changed
    /// channel is redrawn and retranslated. Its stored settings take the new flag; a channel with
    /// none is given the settings object of the last earlier changed channel that had some, and
    /// channels before any such channel get nothing.
    /// </summary>
    public void InvalidateAdvBasicMode(IChannelSettings cs) {
      int channelIndexForSettings = -1;
      for(int chnum = 0; chnum < _model.ChannelCount; chnum++) {
        if(((_model.Channels[chnum]._curve.State as CurveImageState).BasicMode != cs.BasicModeEnabled) ||
          ((!(_model.Channels[chnum]._curve.State as CurveImageState).BasicMode) && cs.BasicModeEnabled)) {
          (_model.Channels[chnum]._curve.State as CurveImageState).BasicMode = cs.BasicModeEnabled;
          _model.Channels[chnum]._curve.Invalidate();
          if(_model.Channels[chnum].Memory.ChannelSettings != null) {
            _model.Channels[chnum].Memory.ChannelSettings.BasicModeEnabled = cs.BasicModeEnabled;
            channelIndexForSettings = chnum;
          } else if(channelIndexForSettings > -1) {
            _model.Channels[chnum].Memory.ChannelSettings = _model.Channels[channelIndexForSettings].Memory.ChannelSettings;
          }
          if(CfmOps.RM != null)
            _model.Channels[chnum].Translate(CfmOps.RM, ResourceManager.CultureInfo);
        }
      }
    }
    /// <summary>
    /// Clears the batch and every statistic; BatchValue 0 also stops sample collection until it is
    /// set again.
    /// </summary>
    public void ATC_Reset() {
      this.BatchValue = 0;
      this._listAtcCurveResp.Clear();
      this._meanPeakVal = 0;
      this._minPeakVal = 999999;
      this._maxPeakVal = 0;

      this._minHRVal = 0;
      this._maxHRVal = 0;
      this._minVRVal = 0;
      this._maxVRVal = 0;
    }

    public void ATCStatisticsUpdate(ICurveResponse curveResp, int memID) {
      this.ATCStatisticsUpdate(curveResp, memID, false);
    }
    /// <summary>
    /// Samples are appended only in batch mode. Statistics are rebuilt from scratch over all
    /// unflagged samples when their count equals BatchValue, or early when cancel is set. A null
    /// curve still allows the recomputation check.
    /// </summary>
    public void ATCStatisticsUpdate(ICurveResponse curveResp, int memID, bool cancel) {
      if(this.BatchValue > 0) {//if in batch mode
        //append memory
        if(curveResp != null) {
          ATCLogData log = new ATCLogData();
          log.LogID = memID;
          log.curve = curveResp;
          this._listAtcCurveResp.Add(log);
        }

        // The test is equality, so once more samples push the count past BatchValue the statistics
        // keep their last values until a reset or a deletion brings the count back.
        if(this.BatchValue == this.AtcSampleCount || cancel) {//if the last element
          int p = this.AtcSampleCount;
          this._meanPeakVal = 0;
          this._minPeakVal = 999999;
          this._maxPeakVal = 0;
          this._minHRVal = 0;
          this._maxHRVal = 0;
          this._minVRVal = 0;
          this._maxVRVal = 0;
          foreach(ATCLogData log in this._listAtcCurveResp) {
            if(log.IsMarkedDelete == false) {
              ICurveResponse resp = log.curve;

              if(this._maxPeakVal < resp.ActPeak)
                this._maxPeakVal = resp.ActPeak;
              if(this._minPeakVal > resp.ActPeak)
                this._minPeakVal = resp.ActPeak;
              // The running sum takes TargPeakConv, while the maximum and minimum above track
              // ActPeak.
              if(p > 0)
                this._meanPeakVal += resp.TargPeakConv;

              if(this._maxHRVal < resp.ActArea)
                this._maxHRVal = resp.ActArea;
              if(this._minHRVal < resp.ActAreaCDALwr)
                this._minHRVal = resp.ActAreaCDALwr;
              if(this._maxVRVal < resp.ActAFact)
                this._maxVRVal = resp.ActAFact;
              if(this._minVRVal < resp.ActAFactCDALwr)
                this._minVRVal = resp.ActAFactCDALwr;
            }
          }
        }
      }

    }
    /// <summary>
    /// Resets this channel's Cpk counters; unlike ClearCounters, no flash burn follows.
    /// </summary>
    public bool ClearCountersCpk() {
      try {
        Instruction i = InstructionGenerator.ResetCpk(_model.ProtocolStyle, _number);
        return CommHandlers.Process(Connection, i);
      } catch { }
      return false;
    }
    /// <summary>
    /// Returns the device's validation-mode response, or null on failure or exception.
    /// </summary>
    public ValidationModeResponse WriteValidationMode(ValidationMode mode) {
      try {
        Instruction i = InstructionGenerator.WriteValidateMode(_model.ProtocolStyle, _number, mode);
        if(CommHandlers.Process(Connection, i)) {
          return i.Tag as ValidationModeResponse;
        }
      } catch { }
      return null;
    }
    /// <summary>
    /// Applies a settings response to the display: alignment slope on the curve, basic mode across
    /// the model's channels, sigma lines and gross-analysis trend enablement, then redraws the
    /// trends.
    /// </summary>
    internal void IncomingParseInvoked(ChannelSettingsResponse csr) {
      var cs = csr.Settings;
      (_curve.State as CurveImageState).AlignmentSlope = cs.AlignmentSlope;
      InvalidateAdvBasicMode(cs);
      CfmOps.UpdateDrawSigmas(cs.SigmaAnaEnabled, _trends);
      CfmOps.UpdateEnabledTrends(cs.GrossAnaEnabled, _trends);
      InvalidateTrends();
    }
    internal void IncomingParseInvoked(ICurveResponse cr) {
      // Uses the cached settings, when present, to give the curve its ADC full-scale value before
      // it is stored or drawn.
      var cs = _memory.ChannelSettings;
      if(cs != null)
        cr.FullScaleAdc = (int)cs.AdcFullScaleValueRaw;
      string cmd = cr.Command;
      // CL and VL carry learn curves and only update memory and display. CR and VR carry run
      // curves and drive the snapshots, trends, logging and run events.
      if(cmd == "CL" || cmd == "VL") {
        _memory.LearnCurve = cr;
        if(!_ignoredraw) {
          _curve.LearnCurve = cr;
        }
      } else if(cmd == "CR" || cmd == "VR") {
        _memory.RunCurve = cr;
        if(!_ignoredraw) {
          _curve.RunCurve = cr;
        }

        if(_memory.ContainsCurves || _memory.RunCurve != null) {
          // Snapshots live memory, so later parses do not alter what the trends, the memory list
          // and the log hold.
          ChannelMemory mem = _memory.Clone() as ChannelMemory;
          cs = mem.ChannelSettings;
          uint cycleCount = 0;
          if(cmd.Contains("R")) {
            // Cycle count is the sum of the gross, high-insulation, sigma-fail and pass counters.
            // Example: counters 2, 0, 1 and 97 give 100, which differs from a stored CycleCount of
            // 99 and so marks a new cycle.
            cycleCount = cr.CtrFailGross + cr.CtrFailHiInsul + cr.CtrFailSigma + cr.CtrPass;
          }
          // The && binds tighter than ||. A reading is appended when the cycle changed outside
          // Learn mode, or on the first NoLearn snapshot after a Learn one, which is then flagged
          // as just learned.
          if(CycleCount != cycleCount && mem.Mode.Mode != Mode.Learn || mem.Mode.Mode == Mode.NoLearn && _prevMode == Mode.Learn) {
            var state = _curve.State as CurveImageState;
            state.IsJustLearned = _prevMode == Mode.Learn;
            state.IsLearning = false;
            foreach(TrendGraph tr in _trends) {
              var state2 = tr.State as TrendGraphState;
              state2.IsLearning = false;
              state2.IsJustLearned = _prevMode == Mode.Learn;
            }
            CfmOps.AppendReading(mem, _trends);
          } else if(CycleCount == cycleCount && mem.Mode.Mode == Mode.Learn) {
            var state = _curve.State as CurveImageState;
            state.IsJustLearned = false;
            state.IsLearning = true;
            foreach(TrendGraph tr in _trends) {
              var state2 = tr.State as TrendGraphState;
              state2.IsLearning = true;
              state2.IsJustLearned = false;
            }
            CfmOps.AppendReading(mem, _trends);
          }
          // Depends on _previousmode, which SetMode updates, so a run straight after learning
          // raises nothing here. RunFailed is reached only when Run also has a subscriber.
          if(Run != null && mem.Mode.Mode == Mode.NoLearn && _previousmode != Mode.Learn) {
            if(cr.TestResult == TestResult.Normal)
              Run(this, null);
            else if(RunFailed != null) RunFailed(this, null);
          }
          _prevMode = mem.Mode.Mode;
          foreach(TrendGraph tr in _trends) {
            (tr.State as CfmTrendGraphState).ChannelResponses = mem;
          }
          if(cs != null) {
            // Clamps the peak trend's drag limits to the settings' gross peak tolerance bounds,
            // kept inside the values CfmOps.ConvertPeakPercentToEu gives for 10 and 990 at the
            // current target.
            int tgt = mem.RunCurve.TargPeakConv;
            int lim1 = (int)Math.Max(cs.TolGPeakMin, CfmOps.ConvertPeakPercentToEu(10, tgt));
            int lim3 = (int)Math.Min(cs.TolGPeakMax, CfmOps.ConvertPeakPercentToEu(990, tgt));
            _trends[0].SetDragLimits(lim1, lim3, lim1, lim3);
          }
          InvalidateTrends();
          // Snapshots are kept only for a new cycle or in Learn mode, and the oldest is dropped
          // once the list passes MemoryCount.
          if(CycleCount != cycleCount || mem.Mode.Mode == Mode.Learn) {
            _memlist.Add(mem);
            if(_memlist.Count > CfmChannel.MemoryCount) {
              _memlist.RemoveAt(0);
            }
            // While logging, the snapshot is written as a log entry and takes that entry's Id. Its
            // run curve then joins the batch statistics under that Id.
            if(_model.State.LogState == CfmLogState.Logging) {
              CfmLogEntry entry = new CfmLogEntry(_model.Memory, mem, _model.Registry.RangeUnits);
              _model._logger.Append(entry);
              mem.Id = entry.Id;
              //add loggedID to atcCurveRespLog
              mem.IsATCMode = this.BatchValue > 0;
              this.ATCStatisticsUpdate(mem.RunCurve, mem.Id);
            }
            CycleCount = cycleCount;
          }
        }
      }

      if(!_ignoredraw) {
        // Error text depends on firmware style: config-disabled models cast the result to
        // TestResultCfm1000, R1_R2_Peak models to TestResultRegions, and others use it as is.
        // RefreshToMemory, RefreshToLog and Translate repeat this choice.
        if(CfmModel.IsConfigDisabled)
          (_curve.State as CurveImageState).ErrorMessages = CfmOps.GetErrorMessages((TestResultCfm1000)cr.TestResult);
        else if(_model.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
          (_curve.State as CurveImageState).ErrorMessages = CfmOps.GetErrorMessages((TestResultRegions)cr.TestResult);
        else (_curve.State as CurveImageState).ErrorMessages = CfmOps.GetErrorMessages(cr.TestResult);
        _curve.Invalidate();
      }
    }

    internal void IncomingParse(ChannelSettingsResponse csr) {
      // Acts only for a config-disabled Cfm2100. It caches the settings, and when the sensor unit
      // name differs case-insensitively from the registry's range units, it updates those units
      // and redraws.
      if(_model.CfmType == CfmType.Cfm2100 && _model.IsConfigDisabled) {
        _memory.ChannelSettings = csr.Settings;
        string units = Enum.GetName(typeof(SensorUnits), csr.Settings.SensorUnits);
        if(String.Compare(_model.Registry.RangeUnits, units, true) != 0) {
          _model.Registry.RangeUnits = units;
          _curve.Invalidate();
        }
      }
    }

    /// <summary>
    /// These plain parses only store the response in live memory and touch no control.
    /// </summary>
    internal void IncomingParse(ModeResponse mr) {
      _memory.Mode = mr;
    }

    internal void IncomingParse(HardwareConfigResponse hr) {
      _memory.HardwareSettings = hr.Settings;
    }

    /// <summary>
    /// Raise the parsed-object events only when they have subscribers.
    /// </summary>
    internal void TriggerObjectParsedInvoked(Object obj) {
      if(ObjectParsedInvoked != null) ObjectParsedInvoked(this, obj);
    }
    internal void TriggerObjectParsed(Object obj) {
      if(ObjectParsed != null)
        ObjectParsed(this, obj);
    }
    #endregion

    #region Mode/Message Decoration

    /// <summary>
    /// Always updates the decorators; events follow only when trigger is set. Learn to NoLearn
    /// raises Learned. From NoLearn with a run curve on display, Run or RunFailed is raised by its
    /// test result. From Learn to LearnFail or ShutDown, LearnFailed is raised.
    /// </summary>
    private void SetMode(ModeResponse mr, bool trigger) {
      SetMode(_curve, mr);
      if(trigger) {
        Mode mode = mr.Mode;
        if(_previousmode == Mode.Learn && mode == Mode.NoLearn) {
          if(Learned != null)
            Learned(this, null);
        } else if(_previousmode == Mode.NoLearn && _curve.RunCurve != null) {
          if(_curve.RunCurve.TestResult == TestResult.Normal) {
            if(Run != null)
              Run(this, null);
          } else {
            if(RunFailed != null)
              RunFailed(this, null);
          }
        } else if(_previousmode == Mode.Learn) {
          switch(mode) {
            case Mode.NoLearn:
            case Mode.LearnFail:
            case Mode.ShutDown:
              if(LearnFailed != null)
                LearnFailed(this, null);
              break;
            default:
              break;
          }
        }
        // Updated only on triggered calls, so replaying stored or logged modes does not disturb
        // event detection.
        _previousmode = mode;
      }
    }

    public static void SetMode(CurveImage curve, ModeResponse mr) {
      // Clearing first leaves at most one mode text on the curve; ShutDown and any other mode end
      // up with none.
      ClearModeDecorators(curve);
      switch(mr.Mode) {
        case Mode.Learn:
          curve.Decorators += CurveDecorators.DrawLearnText;
          break;
        case Mode.NoLearn:
          curve.Decorators += CurveDecorators.DrawNoLearnText;
          break;
        case Mode.LearnFail:
          curve.Decorators += CurveDecorators.DrawLearnFailText;
          break;
      }
      curve.Invalidate();
    }

    public void ClearModeDecorators() { ClearModeDecorators(_curve); }
    public static void ClearModeDecorators(CurveImage curve) {
      curve.Decorators -= CurveDecorators.DrawLearnText;
      curve.Decorators -= CurveDecorators.DrawNoLearnText;
      curve.Decorators -= CurveDecorators.DrawLearnFailText;
      curve.Decorators -= CurveDecorators.DrawShutDownText;
    }

    /// <summary>
    /// Returns a maximum of 20 ChannelMemory objects
    /// </summary>
    public List<ChannelMemory> GetMemoryCollection() {
      // Returns the newest entries, oldest first; since the curve parser caps the list at
      // MemoryCount, this is normally the whole list.
      int count = CfmChannel.MemoryCount;
      if(count > _memlist.Count)
        count = _memlist.Count;
      return _memlist.GetRange(_memlist.Count - count, count);
    }

    public void ClearMemoryCollection() { _memlist.Clear(); }

    public void RefreshToMemory(int number, List<ChannelMemory> memlist) {
      // number is 1-based, and values outside 1 to memlist.Count are ignored.
      if(number < 1 || number > memlist.Count)
        return;
      ChannelMemory mem = memlist[number - 1];
      RefreshToMemory(mem);
    }

    public void RefreshToMemory(ChannelMemory cm) {
      // Does nothing unless the snapshot has curves, and replays its mode without raising events.
      if(cm.ContainsCurves) {
        _curve.LearnCurve = cm.LearnCurve;
        _curve.RunCurve = cm.RunCurve;
        if(CfmModel.IsConfigDisabled)
          (_curve.State as CurveImageState).ErrorMessages = CfmOps.GetErrorMessages((TestResultCfm1000)cm.RunCurve.TestResult);
        else if(_model.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
          (_curve.State as CurveImageState).ErrorMessages = CfmOps.GetErrorMessages((TestResultRegions)cm.RunCurve.TestResult);
        else (_curve.State as CurveImageState).ErrorMessages = CfmOps.GetErrorMessages(cm.RunCurve.TestResult);
        SetMode(cm.Mode, false);
        _curve.Invalidate();
      }
    }
    public void RefreshToLog(int number) {
      // Clamps number to 1..LoggedEntries.Count. Example with ReadingCount 50 and number 80: i is
      // 79, the log line sits at trend position 49, and DrawAllTrends(80) requests entries 30 to
      // 79, so the chosen entry is the last drawn. With number 10, the line is at position 9 and
      // entries 0 to 49 are requested.
      if(_logged.Count == 0)
        return;
      if(number > _logged.Count)
        number = _logged.Count;
      if(number < 1)
        number = 1;
      int i = number - 1;
      if(IsLogAnalysis)
        UpdateTrendClassification(i);
      CfmLogEntry e = _logged[i];
      var state = _curve.State as CurveImageState;
      // Uses the log entry's own firmware analysis style rather than the connected model's.
      if(CfmModel.IsConfigDisabled)
        state.ErrorMessages = CfmOps.GetErrorMessages((TestResultCfm1000)e.RunCurve.TestResult);
      else if(e.Firmware.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
        state.ErrorMessages = CfmOps.GetErrorMessages((TestResultRegions)e.RunCurve.TestResult);
      else
        state.ErrorMessages = CfmOps.GetErrorMessages(e.RunCurve.TestResult);
      state.AlignmentSlope = e.ChannelSettings.AlignmentSlope;
      if(_curve.LearnCurve != e.LearnCurve) {
        _curve.LearnCurve = e.LearnCurve;
      }
      if(_curve.RunCurve != e.RunCurve) {
        _curve.RunCurve = e.RunCurve;
      }
      // Replays the logged mode without raising events.
      SetMode(e.Mode, false);
      _curve.Refresh();
      //trend graphs
      (_trends[0].State as TrendGraphState).IsLogViewMode = true;
      int requiredTrendReadingCount = (_trends[0].State as TrendGraphState).Parameters.ReadingCount;
      foreach(TrendGraph t in _trends) {
        (t.State as TrendGraphState).Positions.LogLineReading = (i + 1) <= requiredTrendReadingCount ? i : requiredTrendReadingCount - 1;
        (t.State as TrendGraphState).IsLogViewMode = true;
      }
      // Sigma lines follow the logged settings only outside log-analysis mode.
      if(!IsLogAnalysis)
        CfmOps.UpdateDrawSigmas(e.ChannelSettings.SigmaAnaEnabled, _trends);
      SetLogTrendTargets(e);
      int max = (i + 1) <= requiredTrendReadingCount ? requiredTrendReadingCount : i + 1;
      DrawAllTrends(max);

      // Copies the entry into live memory, so later reads such as Translate reflect the logged
      // entry.
      UpdateMemory(e);
    }

    public void SetTrendRangeUnits(string rangeUnits) {
      foreach(TrendGraph t in _trends) {
        t.RangeUnits = rangeUnits;
      }
    }

    public void UpdateMemory(CfmLogEntry entry) {
      _memory.ChannelSettings = entry.ChannelSettings;
      _memory.HardwareSettings = entry.HardwareSettings;
      _memory.Mode = entry.Mode;
      _memory.LearnCurve = entry.LearnCurve;
      _memory.RunCurve = entry.RunCurve;
      // Device settings reach the model only when the entry has them; otherwise the model keeps
      // its current ones.
      if(entry.DeviceSettings != null)
        _model.Memory.DeviceSettings = entry.DeviceSettings;
    }

    public void SetColors(
      CurveImageColors curveColors,
      ThumbColors thumbColors,
      CfmTrendGraphColors[] trendColors
    ) {
      // Null arguments are skipped. Trend colours are assigned by position, so index 0 is peak, 1
      // H-region and 2 V-region. Thumb colours go to a shared singleton that affects every
      // channel.
      if(curveColors != null) {
        (_curve.State as CurveImageState).Colors = curveColors;
        _curve.Invalidate();
      }
      if(trendColors != null) {
        for(int i = 0; i < trendColors.Length; i++) {
          (_trends[i].State as CfmTrendGraphState).Colors = trendColors[i];
        }
        InvalidateTrends();
      }
      if(thumbColors != null)
        ThumbColors.Singleton = thumbColors;
    }

    /// <param name="basicMode">Indicates whether basic mode is enabled</param>
    public void EnabledTrends(bool basicMode, bool enabled) {
      // Basic mode enables only the H-region trend. Otherwise all three are enabled once settings
      // are known or the model is viewing a log, and all are disabled before that. TrendDisabled
      // then mirrors each Enabled flag.
      if(basicMode) {
        _trends[0].Enabled = false;
        //trend 2 enabled
        _trends[1].Enabled = true;
        //3rd disabled
        _trends[2].Enabled = false;
      } else if(_memory.ChannelSettings != null || (_model != null && _model.State.LogState == CfmLogState.Viewing)) {
        _trends[0].Enabled = true;
        _trends[1].Enabled = true;
        _trends[2].Enabled = true;
      } else {
        _trends[0].Enabled = false;
        _trends[1].Enabled = false;
        _trends[2].Enabled = false;
      }
      (_trends[0].State as TrendGraphState).TrendDisabled = !_trends[0].Enabled;
      (_trends[1].State as TrendGraphState).TrendDisabled = !_trends[1].Enabled;
      (_trends[2].State as TrendGraphState).TrendDisabled = !_trends[2].Enabled;
      InvalidateTrends();
    }

    public void Translate(ResourceManager resources, CultureInfo culture) {
      // Besides the titles, this recomputes error text and takes basic mode from live settings, or
      // else from the first logged entry. It then resets trend enablement by the same rules as
      // EnabledTrends.
      ICurveResponse cr = _memory.RunCurve;
      if(!_ignoredraw && cr != null) {
        if(CfmModel.IsConfigDisabled)
          (_curve.State as CurveImageState).ErrorMessages = CfmOps.GetErrorMessages((TestResultCfm1000)cr.TestResult);
        else if(_model.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
          (_curve.State as CurveImageState).ErrorMessages = CfmOps.GetErrorMessages((TestResultRegions)cr.TestResult);
        else (_curve.State as CurveImageState).ErrorMessages = CfmOps.GetErrorMessages(cr.TestResult);
      }
      _curve.Invalidate();
      bool basicMode;
      if(_memory != null && _memory.ChannelSettings != null)
        basicMode = _memory.ChannelSettings.BasicModeEnabled;
      else basicMode = _logged.Count > 0 && _logged[0].ChannelSettings.BasicModeEnabled;
      (_curve.State as CurveImageState).BasicMode = basicMode;
      _trends[0].BasicMode = basicMode;
      _trends[1].BasicMode = basicMode;
      _trends[2].BasicMode = basicMode;
      _trends[0].Enabled = false;
      _trends[1].Enabled = false;
      _trends[2].Enabled = false;
      if(basicMode) {
        _trends[0].Title = "";
        _trends[1].Title = "";
        _trends[2].Title = "";
        _trends[0].Enabled = false;
        _trends[1].Enabled = true;
        _trends[2].Enabled = false;
      } else {
        // For AFact_R2 models the region trends keep the HR and VR titles. For other models, trend
        // 1 takes the Region2 title and trend 2 the Region1 title.
        _trends[0].Title = resources.GetString("set_GT_Peak", culture).ToUpper();
        _trends[1].Title = resources.GetString("set_GT_HR").ToUpper();
        _trends[2].Title = resources.GetString("set_GT_VR").ToUpper();
        if(_model != null) {
          if(_model.AnalysisStyle == AnalysisStyle.AFact_R2) {
            _trends[1].Title = resources.GetString("set_GT_HR").ToUpper();
            _trends[2].Title = resources.GetString("set_GT_VR").ToUpper();
          } else {
            _trends[1].Title = resources.GetString("set_GT_Region2").ToUpper();
            _trends[2].Title = resources.GetString("set_GT_Region1").ToUpper();
          }
        }
        if(_memory.ChannelSettings != null || (_model != null && _model.State.LogState == CfmLogState.Viewing)) {
          _trends[0].Enabled = true;
          _trends[1].Enabled = true;
          _trends[2].Enabled = true;
        }
      }
      (_trends[0].State as TrendGraphState).TrendDisabled = !_trends[0].Enabled;
      (_trends[1].State as TrendGraphState).TrendDisabled = !_trends[1].Enabled;
      (_trends[2].State as TrendGraphState).TrendDisabled = !_trends[2].Enabled;
      InvalidateTrends();
    }

    private void InvalidateTrends() {
      foreach(TrendGraph t in _trends) {
        t.Invalidate();
      }
    }

    public void SetChannelHolding(bool holding) {
      // Only adds or removes the holding overlay; no redraw is requested here.
      if(holding)
        _curve.Decorators += CurveDecorators.DrawHolding;
      else
        _curve.Decorators -= CurveDecorators.DrawHolding;
    }

    internal void OnStatusPoll(object sender, PollStatus status) {
      // All three poll overlays are removed before one is added, so at most one shows, and any
      // other status leaves none. The redraw is posted to the curve's thread when called from
      // another thread and the handle exists.
      _curve.Decorators -= CurveDecorators.DrawPollStatusConnectFail;
      _curve.Decorators -= CurveDecorators.DrawPollStatusOffline;
      _curve.Decorators -= CurveDecorators.DrawPollStatusPollFail;
      switch(status) {
        case PollStatus.ConnectionFail:
          _curve.Decorators += CurveDecorators.DrawPollStatusConnectFail;
          break;
        case PollStatus.Offline:
          _curve.Decorators += CurveDecorators.DrawPollStatusOffline;
          break;
        case PollStatus.PollFail:
          _curve.Decorators += CurveDecorators.DrawPollStatusPollFail;
          break;
      }
      if(_curve.InvokeRequired && _curve.IsHandleCreated)
        _curve.BeginInvoke((ThreadStart)_curve.Invalidate);
      else _curve.Invalidate();
    }

    /// <summary>
    /// Clears the calibration data and also clears the date
    /// </summary>
    /// <returns>True if response received</returns>
    public bool ClearCFMCalibrationData(out string dateStamp) {
      // Both zeros take the unscaled branch of SetCalibration, so 0 and 0 are written with the
      // zero date stamp.
      return SetCalibration(0, 0, "0000-00-00", 0, out dateStamp);
    }

    /// <param name="slope">If both slope and intercept are not at their default values then the slope will be multipled by 10000 and then rounded.</param>
    /// <param name="intercept">If both slope and intercept are not at their default values then the intercept will be rounded.</param>
    public bool SetCalibration(double slope, double intercept, string newDateStamp, int expiryDays, out string dateStamp) {
      int a, b;
      // Example: slope 1.2345 and intercept 3.6 give 12345 and 4. When slope is 1 or intercept is
      // 0, both values are cast without scaling, so slope 1.5 with intercept 0 writes 1.
      if(slope != 1 && intercept != 0) {
        a = (int)System.Math.Round(slope *= 10000, 0);
        b = (int)System.Math.Round(intercept, 0);
      } else {
        a = (int)slope;
        b = (int)intercept;
      }
      return WriteCalibration(a, b, newDateStamp, expiryDays, out dateStamp);
    }

    public bool WriteCalibration(int slope, int intercept, string newDateStamp, int expiryDays, out string dateStamp) {
      // Assigned first, so every return path has set the out parameter.
      dateStamp = null;
      var i = InstructionGenerator.WriteCalibrationSettings(
        this.CfmModel.ProtocolStyle,
        this.CfmModel.Id,
        this.Number,
        slope,
        intercept,
        expiryDays,
        newDateStamp
      );
      // Success needs both a processed instruction and a CalibrationSettingsResponse in Tag; its
      // settings are then cached in live memory.
      if(CommHandlers.Process(Connection, i)) {
        if(i.Tag != null) {
          CalibrationSettingsResponse csr = i.Tag as CalibrationSettingsResponse;
          if(csr != null) {
            _memory.CalibrationSettings = (i.Tag as CalibrationSettingsResponse).Settings;
            return true;
          }
        }
      }
      return false;
    }

    public bool ReadCalibration(out int slope, out int intercept, out int expiryDays, out string dateStamp) {
      // The outputs are preset to zero and null, so they are defined even when the read fails.
      slope = 0;
      intercept = 0;
      expiryDays = 0;
      dateStamp = null;
      var i = InstructionGenerator.ReadCalibrationSettings(
        this.CfmModel.ProtocolStyle,
        this.CfmModel.Id,
        this.Number,
        0, 0, 0, null
      );
      if(CommHandlers.Process(Connection, i)) {
        if(i.Tag != null) {
          CalibrationSettingsResponse csr = i.Tag as CalibrationSettingsResponse;
          if(csr != null) {
            _memory.CalibrationSettings = csr.Settings;
            slope = csr.Settings.Slope;
            intercept = csr.Settings.Intercept;
            return true;
          }
        }
      }
      return false;
    }
    #endregion

  }
}

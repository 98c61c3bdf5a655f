/*
 * Shows one channel's curve in a small popup panel, with three tolerance gauges (Peak, HR, VR)
 * beside it and a column of action buttons. The constructor builds the controls, subscribes to the
 * channel's dispose, status-poll and object-parsed events, and pushes the current memory into the
 * embedded MiniCurveImage. Parsed objects flow into ObjectParsedInvoked, which rewrites the
 * tolerance labels and invalidates the three gauge panels. Their Paint handlers then read the run
 * curve, falling back to the learn curve, and draw bars through UpdateTolPanel. Dispose removes
 * the event subscriptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Talrenix.Cfm.Library;
using Talrenix.Cfm.Imaging;
using Talrenix.PcControls;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;

namespace ForceView
{
	public partial class MiniView : UserControl, IPopupControl
	{
		#region member variables
		/// <summary>
		/// Channel shown by this control; its events are subscribed in the constructor and removed
		/// in Dispose.
		/// </summary>
		private CfmChannel _channel;
		private MiniCurveImage _miniCurve;
		/// <summary>
		/// Per-trend colour set, indexed by the TrendType values (Peak 0, HR 1, VR 2).
		/// </summary>
		private CfmTrendGraphColors[] _trendColors;
		/// <summary>
		/// Flipped by OnClick and announced through OtherSizeChanged.
		/// </summary>
		private bool _isOtherSize;
		#endregion

		#region constructors
		/// <summary>
		/// InitializeComponent must run first because Translate and ShowUserControls write to
		/// controls it creates. The trend colours are cloned before the first ObjectParsedInvoked
		/// call, so that first UpdateTolerances already applies them.
		/// </summary>
		public MiniView(CfmChannel channel)
		{
			InitializeComponent();
			Translate();
			ShowUserControls();

			_channel = channel;
			_channel.Disposed += new EventHandler(OnCfmChannelDisposed);
            _channel.CfmModel.StatusPoll += new Talrenix.Communications.TypedEventHandler<PollStatus>(CfmModel_StatusPoll);
			_channel.ObjectParsedInvoked += new Talrenix.Communications.TypedEventHandler<object>(ObjectParsedInvoked);

			_miniCurve = new MiniCurveImage(channel);
			_miniCurve.Dock = DockStyle.Fill;
			_miniCurve.Parent = _panCurve;
			_miniCurve.Resize += new EventHandler(OnMiniCurveResize);
			_miniCurve.Click += new EventHandler(OnClick);

			_lblTitle.Text = Program.NameOf(_channel);

			// Array.Clone makes a shallow copy of the array, so reassigning entries here does not
			// touch the registry's array.
			_trendColors = (CfmTrendGraphColors[])CfmColorRegistry.TrendColors.Clone();
			_miniCurve.BgPeakColor = _trendColors[(int)TrendType.Peak].Background;
			_miniCurve.BgHrColor = _trendColors[(int)TrendType.HR].Background;
			_miniCurve.BgVrColor = _trendColors[(int)TrendType.VR].Background;

			// Seeds the curve image with whatever the channel memory already holds, without
			// waiting for the next parse event.
			OnObjectParsed(null, _channel.Memory.LearnCurve);
			OnObjectParsed(null, _channel.Memory.RunCurve);
			OnObjectParsed(null, _channel.Memory.Mode);
			// A null value makes ObjectParsedInvoked fall back to RunCurve and then LearnCurve.
			ObjectParsedInvoked(null, null);	//	hack to trigger updating of tolerances labels the first time

			HideTolerance(Program.Settings.HidePopupTolerances);

			_btnConfig.Visible = true;
			_btnProfile.Visible = !(CfmChannel.CfmModel.IsConfigDisabled);

			// The stored border style is recomputed from HidePopupBorder, overwriting any earlier
			// value. The lock icon then shows closed for no border and open for a sizable tool
			// window.
			if (Program.Settings.HidePopupBorder)
			{
				Program.Settings.PopupBorderStyle = FormBorderStyle.None;
			}
			else
			{
				Program.Settings.PopupBorderStyle = FormBorderStyle.SizableToolWindow;
			}
			if (Program.Settings.PopupBorderStyle != FormBorderStyle.SizableToolWindow)
			{
				_btnHideBorder.Image = Properties.Resources._lock;
			}
			else
			{
				_btnHideBorder.Image = Properties.Resources._lockopen;
			}
		}
		#endregion

		#region public properties
		public CfmChannel CfmChannel
		{
			get { return _channel; }
		}

        public MiniCurveImage MiniCurve
        {
            get { return _miniCurve; }
        }

		public Color ContainerBackColor
		{
			get { return _panCurve.BackColor; }
			set { _panCurve.BackColor = value; }
		}

		public void SetOpacity(double value)
		{
		}

		public bool IsOtherSize
		{
			get { return _isOtherSize; }
		}

		public UserControl Control
		{
			get { return this; }
		}

		public bool ButtonsVisible
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		#endregion

		#region public methods
		public void SetProfileName(string profName)
		{
		}
		#endregion

		#region private methods
		/// <summary>
		/// Shows the Learn button only when the current user's settings allow it.
		/// </summary>
		public void ShowUserControls()
		{
			_btnLearn.Visible = Program.User.ShowLearnBtn;
		}

		/// <summary>
		/// Any parsed object that is not an ICurveResponse, including null, is replaced by the run
		/// curve or else the learn curve. If both are null, nothing is updated. Invalidating the
		/// gauges makes their Paint handlers redraw from memory.
		/// </summary>
		private void ObjectParsedInvoked(object sender, object value)
		{
			ICurveResponse responseValue = value as ICurveResponse;
			if (null == responseValue)
			{
				responseValue = _channel.Memory.RunCurve;
				if (null == responseValue)
				{
					responseValue = _channel.Memory.LearnCurve;
					if (null == responseValue)
					{
						return;
					}
				}
			}
			UpdateTolerances(responseValue);
			_panPeakTol.Invalidate();
			_panHRTol.Invalidate();
			_panVRTol.Invalidate();
		}

		private void Translate()
		{
			_lblTitlePeak.Text = Program.RM.GetString("set_GT_Peak") + "%";
			_lblTitleHR.Text = Program.RM.GetString("CI_HR") + "%";
			_lblTitleVR.Text = Program.RM.GetString("CI_VR") + "%";
		}

		/// <summary>
		/// Tolerance values arrive scaled: Peak in hundredths, HR and VR in tenths. For example,
		/// TolGPeakCoU 250 gives "2.5" and TolGAreaCoL 35 gives "-3.5". Because "#.0" has no
		/// leading-zero digit, 5 hundredths renders ".1" and zero renders ".0".
		/// </summary>
		private void UpdateTolerances(ICurveResponse response)
		{
			bool isBasicMode = _channel.Memory.ChannelSettings.BasicModeEnabled;
			_channel.IsBasicMode = isBasicMode;

            GrossAnalysis ga = _channel.Memory.ChannelSettings.GrossAnaEnabled;
			bool bPeakEnable = Talrenix.Communications.CommOps.Contains(GrossAnalysis.Peak, ga);
			bool bHREnable = Talrenix.Communications.CommOps.Contains(GrossAnalysis.HR, ga);
			bool bVREnable = Talrenix.Communications.CommOps.Contains(GrossAnalysis.VR, ga);
			// Peak and VR gauges need their analysis enabled and basic mode off. HR only needs its
			// analysis enabled, so it is the one gauge left in basic mode.
			_panVR.Visible = bVREnable && !isBasicMode;
			_panPeak.Visible = bPeakEnable && !isBasicMode;

			_panHR.Visible = bHREnable;

			_lblTitleHR.Visible = !isBasicMode;
			// In basic mode the HR title is hidden, so the gauge is raised to 5 px above the
			// title's bottom and lengthened by the same amount, keeping its bottom edge fixed. The
			// Hi label moves up with it. For example, title bottom 15 and gauge top 22 give top 10
			// and height 55+12. On later calls the top is already there, so the shift is zero.
			if (isBasicMode)
			{
				int oldTop = _panHRTol.Top;
				int oldHeight = _panHRTol.Height;
				int oldHiTop = _lblHRHi.Top;
				_panHRTol.Top = _lblTitleHR.Bottom - 5;
				_panHRTol.Height = oldHeight + (oldTop - _panHRTol.Top);

				_lblHRHi.Top -= (oldTop - _panHRTol.Top);
			}

			if (null != response)
			{
				_lblPeakHi.Text = string.Format("{0}", (response.TolGPeakCoU / 100f).ToString("#.0"));
				_lblPeakLo.Text = string.Format("-{0}", (response.TolGPeakCoL / 100f).ToString("#.0"));

				_lblHRHi.Text = string.Format("{0}", (response.TolGAreaCoU / 10f).ToString("#.0"));
				_lblHRLo.Text = string.Format("-{0}", (response.TolGAreaCoL / 10f).ToString("#.0"));

				_lblVRHi.Text = string.Format("{0}", (response.TolGAFactCoU / 10f).ToString("#.0"));
				_lblVRLo.Text = string.Format("-{0}", (response.TolGAFactCoL / 10f).ToString("#.0"));
			}

			// Colours are applied only when a colour table is present.
			if (null != _trendColors && _trendColors.Length > 0)
			{
				_lblTitlePeak.BackColor = Color.Transparent;
				_lblTitleHR.BackColor = Color.Transparent;
				_lblTitleVR.BackColor = Color.Transparent;

				_lblTitlePeak.ForeColor = _trendColors[(int)TrendType.Peak].TitleText;
				_lblTitleHR.ForeColor = _trendColors[(int)TrendType.HR].TitleText;
				_lblTitleVR.ForeColor = _trendColors[(int)TrendType.VR].TitleText;

				_panPeak.BackColor = _trendColors[(int)TrendType.Peak].Background;
				_panHR.BackColor = _trendColors[(int)TrendType.HR].Background;
				_panVR.BackColor = _trendColors[(int)TrendType.VR].Background;

				_lblPeakHi.ForeColor = _trendColors[(int)TrendType.Peak].YAxisColor;
				_lblHRHi.ForeColor = _trendColors[(int)TrendType.HR].YAxisColor;
				_lblVRHi.ForeColor = _trendColors[(int)TrendType.VR].YAxisColor;

				_lblPeakLo.ForeColor = _trendColors[(int)TrendType.Peak].YAxisColor;
				_lblHRLo.ForeColor = _trendColors[(int)TrendType.HR].YAxisColor;
				_lblVRLo.ForeColor = _trendColors[(int)TrendType.VR].YAxisColor;
			}
		}

		/// <summary>
		/// All three status decorators are removed first, so at most one stays attached. Removing
		/// an absent delegate does nothing, and statuses other than the three listed leave none.
		/// The redraw is marshalled with BeginInvoke when the event arrives off the UI thread.
		/// </summary>
		private void CfmModel_StatusPoll(object sender, PollStatus value)
		{
			_miniCurve.Decorators -= CurveDecorators.DrawPollStatusConnectFail;
			_miniCurve.Decorators -= CurveDecorators.DrawPollStatusOffline;
			_miniCurve.Decorators -= CurveDecorators.DrawPollStatusPollFail;

			switch (value)
			{
				case PollStatus.CommsError:
					_miniCurve.Decorators += CurveDecorators.DrawPollStatusConnectFail;
					break;
				case PollStatus.DeviceOffline:
					_miniCurve.Decorators += CurveDecorators.DrawPollStatusOffline;
					break;
				case PollStatus.PollError:
					_miniCurve.Decorators += CurveDecorators.DrawPollStatusPollFail;
					break;
			}

            if (_miniCurve.InvokeRequired)
            {
                _miniCurve.BeginInvoke(new ThreadStart(_miniCurve.Invalidate));
            }
            else
            {
                _miniCurve.Invalidate();
            }

		}

		/// <summary>
		/// Unless tolerances are hidden by setting, the gauge table is hidden automatically when
		/// the control is narrower than 340 or shorter than 170. For example, a 330-wide control
		/// hides it and 340 shows it again.
		/// </summary>
		private void OnMiniCurveResize(object sender, EventArgs e)
		{
			_miniCurve.Invalidate();
			_panPeak.Invalidate();
			_panHR.Invalidate();
			_panVR.Invalidate();

			if (!Program.Settings.HidePopupTolerances)
			{
				if ((this.Width < 340) || (this.Height < 170))
				{
					HideTolerance(true);
				}
				else
				{
					HideTolerance(false);
				}
			}
		}

		public override string ToString()
		{
			return _channel.ToString();
		}
		#endregion

		#region event handlers
		/// <summary>
		/// Values double as indexes into _trendColors.
		/// </summary>
		private enum TrendType
		{
			Peak = 0,
			HR = 1,
			VR = 2
		}

		/// <summary>
		/// Size toggling happens only with the lock button visible, a sizable tool-window border,
		/// and Interop off.
		/// </summary>
		private void OnClick(object sender, EventArgs e)
		{
			if (!_btnHideBorder.Visible || Program.Settings.PopupBorderStyle != FormBorderStyle.SizableToolWindow)
			{
				return;
			}

			if (!ForceViewRegistry.Interop)
			{
                {
					_isOtherSize = !_isOtherSize;

					if (null != OtherSizeChanged)
					{
						OtherSizeChanged(this, null);
					}
					_miniCurve.Invalidate();
				}
			}
		}

		private void OnCfmChannelDisposed(object sender, EventArgs e)
		{
			this.Dispose();
		}

		/// <summary>
		/// Maximizes the main window, hides all popups, turns popup mode off and saves that. It
		/// then notifies whichever interop channel is active before raising Expanded.
		/// </summary>
		private void OnExpand(object sender, EventArgs e)
		{
			Program.MdiParent.WindowState = FormWindowState.Maximized;
			Program.MdiParent.BringToFront();

			Program.ShowAllPopups(false);
			Program.Settings.IsPopupModeEnabled = false;
			Program.Settings.Save();

			if (ForceViewRegistry.Interop)
			{
				Interop.TriggerEvent(Talrenix.Cfm.Interop.EventCode.ShowFormClick);
			}
            else if (ForceViewRegistry.Interop2)
            {
                Interop2.TriggerEvent(Talrenix.Cfm.Interop2.EventCode.ShowFormClick);
            }

			if (null != Expanded)
			{
				Expanded(this, e);
			}
		}

		/// <summary>
		/// Forwards the request to the device form of every channel control bound to this same
		/// channel.
		/// </summary>
		private void OnConfig(object sender, EventArgs e)
		{
			foreach (ChannelControl ctrl in Program.GetAllChannelControls())
			{
				if (ctrl.CfmChannel == _channel)
				{
					ctrl.DeviceForm.OnConfig(_channel);
				}
			}
		}

		/// <summary>
		/// Walks up to the topmost ancestor and returns it if it is a Form. It returns null when
		/// the control has no parent or the top ancestor is not a Form.
		/// </summary>
		private Form GetParentForm(Control c)
		{
			if (null != c.Parent)
			{
				if (null != c.Parent.Parent)
				{
					return GetParentForm(c.Parent);
				}

				return c.Parent as Form;
			}
			return null;
		}

		/// <summary>
		/// Learning runs on a thread-pool thread so the UI is not blocked, and only after the
		/// authorization check passes.
		/// </summary>
		private void OnLearn(object sender, EventArgs e)
		{
			if (Program.CheckAuthorization(Program.User.Learn))
			{
				ThreadPool.QueueUserWorkItem(
					delegate
					{
						_channel.Learn();
					}
				);
			}
		}
		#endregion

		#region public events
		public event EventHandler Expanded;
		#endregion

		#region IPopupControl Members
		public event EventHandler OtherSizeChanged;

		public void ShowLockButton(bool fShow)
		{
			_btnHideBorder.Visible = false;
		}
		#endregion

		/// <summary>
		/// Forwards the parsed object to the curve image.
		/// </summary>
		internal void OnObjectParsed(object sender, object obj)
		{
			_miniCurve.OnObjectParsed(sender, obj);
		}

		private void OnProfile(object sender, EventArgs e)
		{
			foreach (ChannelControl ctrl in Program.GetAllChannelControls())
			{
				if (ctrl.CfmChannel == _channel)
				{
					ctrl.DeviceForm.OnProfileLoad(_channel);
				}
			}
		}

		/// <summary>
		/// Toggles between no border and a sizable tool window. The size is restored afterwards
		/// because changing the border style can change the form's size. Settings are saved even
		/// when no parent form is found.
		/// </summary>
		private void OnHideBorder(object sender, EventArgs e)
		{
			Form form = GetParentForm(this);
			if (null != form)
			{
				Size oldSize = form.Size;

				if (Program.Settings.PopupBorderStyle == FormBorderStyle.None)
				{
					Program.Settings.PopupBorderStyle = FormBorderStyle.SizableToolWindow;
					_btnHideBorder.Image = Properties.Resources._lockopen;
				}
				else
				{
					Program.Settings.PopupBorderStyle = FormBorderStyle.None;
					_btnHideBorder.Image = Properties.Resources._lock;
				}

				form.FormBorderStyle = Program.Settings.PopupBorderStyle;
				form.Size = oldSize;
			}

			Program.Settings.Save();
		}

		/// <summary>
		/// Draws bars from a horizontal centre line. A value of 1 fills up to the top and -1 down
		/// to the bottom, and values beyond ±1 are not clamped. Peak maps ActPeak into its
		/// tolerance band: CoL 100, CoU 300 and ActPeak 250 give 0.75, then 0.5, a bar half way up.
		/// HR and VR draw an upper ratio upward and a lower ratio downward. A tolerance of zero
		/// leaves its bar undrawn.
		/// </summary>
		private void UpdateTolPanel(object sender, PaintEventArgs e, TrendType trend, ICurveResponse response)
		{
			Panel pan = sender as Panel;
			if (null != pan)
			{
				// Fallback colours used when no colour table exists.
				Color zero = Color.Black;
				Color fill = Color.LightSteelBlue;

				if (null != _trendColors && _trendColors.Length > 0)
				{
					zero = _trendColors[(int)trend].TargetLine;

					fill = _trendColors[(int)trend].Readings2;
				}

				Pen zeroPen = new Pen(zero, 2);
				SolidBrush middleFill = new SolidBrush(fill);

				Graphics g = e.Graphics;

				float half = pan.Height / 2f;
				float endY = half;
				float value = 0f;
				float value2 = 0f;
				switch (trend)
				{
					case TrendType.Peak:
						if ((response.TolSPeakCoU - response.TolSPeakCoL) > 0)
						{
							value = (float)(response.ActPeak - response.TolSPeakCoL) / (float)(response.TolSPeakCoU - response.TolSPeakCoL);
							value = ((value * 2) - 1);
						}
						break;

					case TrendType.HR:
						if (response.TolGAreaCoU > 0)
						{
							value = (float)(response.ActArea) / response.TolGAreaCoU;
						}
						if (response.TolGAreaCoL > 0)
						{
							value2 = -(float)response.ActAreaCDALwr / response.TolGAreaCoL;
						}
						break;

					case TrendType.VR:
						if (response.TolGAFactCoU > 0)
						{
							value = (float)(response.ActAFact) / response.TolGAFactCoU;
						}
						if (response.TolGAFactCoL > 0)
						{
							value2 = -(float)response.ActAFactCDALwr / response.TolGAFactCoL;
						}
						break;
				}

				if (value < 0)
				{
					g.FillRectangle(middleFill, 0, half, pan.Width, Math.Abs(half * value));
				}
				else if (value > 0)
				{
					g.FillRectangle(middleFill, 0, half - half * value, pan.Width, half * value);
				}

				if (value2 < 0)
				{
					g.FillRectangle(middleFill, 0, half, pan.Width, Math.Abs(half * value2));
				}
				else if (value2 > 0)
				{
					g.FillRectangle(middleFill, 0, half - half * value2, pan.Width, half * value2);
				}
				// Zero line drawn last so it stays visible over both bars.
				g.DrawLine(zeroPen, 0, half, pan.Width, endY);
				g.Dispose();
			}
		}

		public void HideTolerance()
		{
			HideTolerance(true);
		}

		/// <summary>
		/// Shows or hides the table holding all three gauges at once.
		/// </summary>
		public void HideTolerance(bool hide)
		{
			_tableLayoutPanel.Visible = !hide;
		}

		/// <summary>
		/// The run curve is preferred over the learn curve, and nothing is drawn when neither
		/// exists. The HR and VR handlers below do the same.
		/// </summary>
		private void _panPeakTol_Paint(object sender, PaintEventArgs e)
		{
			ICurveResponse r = _channel.Memory.RunCurve;
			if (null == r)
			{
				r = _channel.Memory.LearnCurve;
			}
			if (null != r)
			{
				UpdateTolPanel(sender, e, TrendType.Peak, r);
			}
		}

		private void _panHRTol_Paint(object sender, PaintEventArgs e)
		{
			ICurveResponse r = _channel.Memory.RunCurve;
			if (null == r)
			{
				r = _channel.Memory.LearnCurve;
			}
			if (null != r)
			{
				UpdateTolPanel(sender, e, TrendType.HR, r);
			}
		}

		private void _panVRTol_Paint(object sender, PaintEventArgs e)
		{
			ICurveResponse r = _channel.Memory.RunCurve;
			if (null == r)
			{
				r = _channel.Memory.LearnCurve;
			}
			if (null != r)
			{
				UpdateTolPanel(sender, e, TrendType.VR, r);
			}
		}
		#region Dispose
		/// <summary>
		/// Removal with a new delegate instance works because delegate equality compares target and
		/// method. Unsubscribing runs whatever the disposing flag is.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_channel.Disposed -= new EventHandler(OnCfmChannelDisposed);
			_channel.CfmModel.StatusPoll -= new Talrenix.Communications.TypedEventHandler<PollStatus>(CfmModel_StatusPoll);
			_channel.ObjectParsedInvoked -= new Talrenix.Communications.TypedEventHandler<object>(ObjectParsedInvoked);
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}

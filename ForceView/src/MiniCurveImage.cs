/*
 * Small curve view for one channel that redraws as the channel parses responses and flashes its
 * background while the latest result is not good. The constructor hooks the channel's
 * ObjectParsedInvoked event and keeps the channel's curve image state for reference. It also
 * registers decorators for regions, text, the channel name and the profile name. OnObjectParsed
 * stores learn and run curves, updates error messages, and starts or stops a 250 ms timer whose
 * ticks alternate the background with the fail-flash color. OnHandleCreated replays the channel's
 * current data through it, and disposal unhooks the event and releases the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Imaging;
using Talrenix.Imaging;
using Talrenix.Utilities;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;

namespace ForceView
{
    public class MiniCurveImage : CurveImage
    {
        #region Fields

        private CfmChannel _channel;
        private CurveImageState _originalState;
        private Color _background;
        private bool _flip;
        private Timer _timer = new Timer();

        #endregion

        public MiniCurveImage(CfmChannel channel)
            : base(channel)
        {
            _channel = channel;

            _channel.ObjectParsedInvoked += OnObjectParsed;

            _originalState = _channel.CurveImage.State as CurveImageState;

            // The flash timer rewrites Background on these colors, so a clone is used rather than
            // the registry object itself.
            state.Colors = CfmColorRegistry.CurveColors.Clone() as CurveImageColors;
            
            PenLearnWidth = 1;
            PenRunWidth = 1;
            SeperatorWidth = 1;

            Decorators += CurveDecorators.DrawHRegionLines;
            Decorators += CurveDecorators.DrawVRegionLines;
            Decorators += CurveDecorators.DrawAlignmentHeight;
            Decorators += CurveDecorators.DrawPeakText;
            Decorators += CurveDecorators.DrawHRText;
            Decorators += CurveDecorators.DrawVRText;
            Decorators += ChannelNumberDecorator;
            Decorators += PartNumberDecorator;

            // The normal background is saved before any flashing. The timer and a good result
            // restore it, and the text decorators invert it.
            _background = state.Colors.Background;

            _timer.Tick += OnTimerTick;

            _timer.Interval = 250;
            // Unhooking here stops the channel from calling into this control after it is
            // disposed.
            Disposed += (a, b) =>
            {
                _channel.ObjectParsedInvoked -= OnObjectParsed;
                _timer.Stop();
                _timer.Tick -= OnTimerTick;
                _timer.Dispose();
            };
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Replays the saved run and learn curves and the channel's current mode, so the view
            // shows existing data as soon as it has a handle.
            OnObjectParsed(this, _originalState.RunData.Curve);
            OnObjectParsed(this, _originalState.LearnData.Curve);
            OnObjectParsed(this, _channel.Memory.Mode);
            base.OnHandleCreated(e);
        }

        #region Decorators

        private void ChannelNumberDecorator(object sender, DecoratorEventArgs e)
        {
            // Font size scales with the bitmap: a 400-pixel-wide bitmap gives 20 here and 10 for
            // the part number.
            using (Font font = new Font(FontFamily.GenericSansSerif, e.State.Bitmap.Width / 20f, FontStyle.Bold))
            {
                // Text uses the inverse of the saved background, not the current one, so its color
                // stays the same while the background flashes.
                Color back = Util.Invert(Color.FromArgb(_background.ToArgb()));

                using (Brush textBrush = new SolidBrush(back))
                {

                    string number = Program.NameOf(_channel);
                    int textWidth = e.State.Bitmap.Width;
                    // The drawing area stops 15% above the bottom, so a 200-pixel-high bitmap
                    // gives 170. This rectangle is raised a further 15 so the channel name sits
                    // above the profile name.
                    int textHeight = e.State.Bitmap.Height - (int)(e.State.Bitmap.Height * 0.15f);

                    e.State.Graphics.DrawString(number, font, textBrush,
                        new RectangleF(0, -15, textWidth, textHeight), ImagingOps.BottomLeft);
                }
            }
        }

        private void PartNumberDecorator(object sender, DecoratorEventArgs e)
        {
            using (Font font = new Font(FontFamily.GenericSansSerif, e.State.Bitmap.Width / 40f, FontStyle.Bold))
            {
                Color back = Util.Invert(Color.FromArgb(_background.ToArgb()));

                using (Brush textBrush = new SolidBrush(back))
                {

                    string number = _channel.ProfileName;
                    int textWidth = e.State.Bitmap.Width;
                    int textHeight = e.State.Bitmap.Height - (int)(e.State.Bitmap.Height * 0.15f);

                    e.State.Graphics.DrawString(number, font, textBrush,
                        new RectangleF(0, 0, textWidth, textHeight), ImagingOps.BottomLeft);
                }
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            CurveImageState state = this.state;
            // Starting from false, the first tick sets the normal background and the second sets
            // FailFlash, so each color shows for 250 ms.
            _flip = !_flip;

            if (_flip)
                state.Colors.Background = _background;
            else
                state.Colors.Background = state.Colors.FailFlash;

            Invalidate();
        }

        #endregion

        #region Event Hanlders

        internal void OnObjectParsed(object sender, object obj)
        {
            var curveRsp = obj as ICurveResponse;
            var modeRsp = obj as ModeResponse;

            if (curveRsp == null && modeRsp == null)
                return;

            // Falls back to the channel's stored learn curve when no learn curve has been received
            // yet.
            if (LearnCurve == null)
                LearnCurve = _channel.Memory.LearnCurve;

            state.AlignmentSlope = _originalState.AlignmentSlope;
            if (curveRsp != null)
            {
                #region Set ErrorMessages
                // The error messages come from the response's TestResult.
                if (CfmChannel.CfmModel.IsConfigDisabled == true)
                {
                    state.ErrorMessages = CfmOps.GetErrorMessages(curveRsp.TestResult);
                }
                else if(_channel.CfmModel.AnalysisStyle == AnalysisStyle.Profile)
                {
                    state.ErrorMessages = CfmOps.GetErrorMessages(curveRsp.TestResult);
                }
                else
                {
                    state.ErrorMessages = CfmOps.GetErrorMessages(curveRsp.TestResult);
                }
                #endregion

                #region Set Graph Curves

                // CL and VL responses replace the learn curve, and CR and VR replace the run
                // curve. Any other command leaves both curves unchanged but still updates messages
                // and flashing.
                switch (curveRsp.Command)
                {
                    case "CL":
                    case "VL":

                        LearnCurve = curveRsp;
                        break;

                    case "CR":
                    case "VR":

                        RunCurve = curveRsp;
                        break;

                }
                #endregion

                // Any curve response, learn or run, whose result is not good starts the flash, and
                // a good one stops it.
                _timer.Enabled = (curveRsp.TestResult != TestResult.TEST_RESULT_GOOD);

                // A tick may have left FailFlash in place, so stopping the timer restores the
                // saved background.
                if (_timer.Enabled == false)
                    state.Colors.Background = _background;

                Invalidate();
            }

            // Mode responses for other channels are ignored.
            if (modeRsp != null && modeRsp.Channel == _channel.Number)
            {
                CfmChannel.SetMode(this, modeRsp);
            }

        }
        #endregion
    }
}

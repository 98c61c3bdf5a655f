/*
 * Declares the control's construction, events, properties and shared fields. The constructor
 * stores the channel and hooks up the resize, paint and mouse handlers. Three decorator events let
 * other code draw before, between and after the built-in layers. Assigning a curve recomputes its
 * points, the difference polygon and the region boxes. ShowHR and ShowVR attach or detach the
 * position pre-decorators and status post-decorators. Every partial works on the single state
 * object declared here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Imaging
{
    #region Constructor
    public partial class CurveImage : Control, IDecorator
    {
        /// <summary>
        /// The handlers are attached to the control's own events rather than by overriding its On
        /// methods.
        /// </summary>
        public CurveImage(CfmChannel channel)
        {
            _channel = channel;

            Resize += OnResize;
            Paint += OnPaint;
            MouseDown += OnMouseDown;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
        }
    }
    #endregion Constructor

    #region Events
    public partial class CurveImage : Control, IDecorator
    {
        // The decorators are functions to be called after
        // the curve is drawn.  It is the place for all
        // drawing types of code that need to be used.
        //
        public event EventHandler<DecoratorEventArgs> Decorators;
        /// <summary>
        /// PreDecorators run after the background clear and before the separator and curves.
        /// PostDecorators run after Decorators, last of all. None of the three groups runs while
        /// refresh is paused.
        /// </summary>
        public event EventHandler<DecoratorEventArgs> PreDecorators;
        public event EventHandler<DecoratorEventArgs> PostDecorators;

        /// <summary>
        /// Throws when no decorator is subscribed, because the event field is then null.
        /// </summary>
        internal Delegate[] GetDecoratorList()
        {
            return Decorators.GetInvocationList();
        }

        /// <summary>
        /// Removing and then re-adding each delegate moves it to the end of the list, so the given
        /// order becomes the trailing order and subscribers not in the array stay in front.
        /// DrawDecorators reverses the list, so the last delegate in the array draws first.
        /// </summary>
        internal void SetDecoratorList(Delegate[] delegates)
        {
            foreach (EventHandler<DecoratorEventArgs> decorator in delegates)
            {
                Decorators -= decorator;
                Decorators += decorator;
            }
        }
    }
    #endregion Events

    #region Properties
    public partial class CurveImage : Control, IDecorator
    {
        public Color BgPeakColor { get; set; }
        public Color BgHrColor { get; set; }
        public Color BgVrColor { get; set; }

        /// <summary>
        /// Exposes the same CurveImageState that every partial draws into.
        /// </summary>
        public State State { get { return state; } }

        public bool PauseRefresh
        {
            get { return _pauseRefresh; }
            // Pausing sets _bgdrawn to false, so OnPaint clears the background once on its next
            // call. Resuming sets it back to true.
            set
            {
                _pauseRefresh = value;
                _bgdrawn = !_pauseRefresh;
            }
        }

        public ICurveResponse RunCurve
        {
            get { return state.RunData.Curve; }
            set
            {
                state.RunData.Curve = value;
                // Assigning null stores it but keeps the old points and difference polygon.
                if (value != null)
                {
                    // Points are shifted by the curve's align offset and sampled to the learn
                    // length.
                    state.RunData.Points = GetPoints(state.RunData.Curve, value.AlignOffset);
                    // An empty run skips the difference and region updates, leaving the previous
                    // ones in place.
                    if (state.RunData.Points.Length == 0)
                        return;
                    // Built against whatever learn points are set at this moment.
                    state.Difference = GetDifferences(state.LearnData.Points, state.RunData.Points, value.AlignOffset);

                    if (CfmChannel.CfmModel.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
                        ResetRRegionBox(state.RunData);
                    else
                        ResetHRegionBox(state.RunData);
		            ResetVRegionBox(state.RunData);

                }
            }
        }

        public ICurveResponse LearnCurve
        {
            get { return state.LearnData.Curve; }
            set
            {
                state.LearnData.Curve = value;
                if (value != null)
                {
                    // Stored before GetPoints, which reads it to size this curve and every later
                    // one.
                    _learnCurveLen = value.Data.Length;
                    state.LearnData.Points = GetPoints(value, 0);
                    // A zero-length curve stops before the region boxes are reset.
                    if (_learnCurveLen == 0)
                        return;

                    if (CfmChannel.CfmModel.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
                        ResetRRegionBox(state.LearnData);
                    else
                        ResetHRegionBox(state.LearnData);
		            ResetVRegionBox(state.LearnData);
                }
            }
        }

        public CfmChannel CfmChannel { get { return _channel; } }

        #region ShowHR
        public bool ShowHR
        {
            get { return _showhr; }
            set
            {
                _showhr = value;
                if (value)
                {
                    PostDecorators += HRStatusDecorator;
                    if (CfmChannel.CfmModel != null &&
                        CfmChannel.CfmModel.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
                    {
                        // Removing before adding keeps a single subscription. Which position
                        // decorator is attached depends on the model's style at the moment this is
                        // set.
                        PreDecorators -= OnPositionR2;
                        PreDecorators += OnPositionR2;
                    }
                    else
                    {
                        PreDecorators -= OnPositionHR;
                        PreDecorators += OnPositionHR;
                    }
                }
                else
                    PostDecorators -= HRStatusDecorator;
            }
        }
        #endregion ShowHR

        #region ShowVR
        public bool ShowVR
        {
            get { return _showvr; }
            set
            {
                _showvr = value;
                if (value)
                {
                    // Both VR decorators are added and removed together.
                    PostDecorators += VRStatusDecorator;

                    PreDecorators += OnPositionVR;
                }
                else
                {
                    PostDecorators -= VRStatusDecorator;

                    PreDecorators -= OnPositionVR;
                }
            }
        }
        #endregion ShowVR
    }
    #endregion Properties

    #region GlobalVariables
    public partial class CurveImage : Control, IDecorator
    {
        public static readonly DashStyle LearnDashStyle = DashStyle.Solid;
        public static readonly DashStyle RunDashStyle = DashStyle.Solid;
        /// <summary>
        /// Share of the control height given to the difference strip.
        /// </summary>
        public const float DifferencePercentage = 0.15f;

        private bool _pauseRefresh;
        /// <summary>
        /// Whether the background has already been cleared since refresh was paused.
        /// </summary>
        private bool _bgdrawn;
        /// <summary>
        /// Length of the current learn curve, or 0 before one is set. GetPoints samples every curve
        /// to this length.
        /// </summary>
        private int _learnCurveLen;
        private CfmChannel _channel;
        private bool _showhr;
        private bool _showvr;
        /// <summary>
        /// Set after a learning paint skips the curves, so the following paints draw them.
        /// </summary>
        private bool _clearOnce;
        private DragLocation _draglocationhr;
        private DragLocation _draglocationvr;
        private bool _mousedown;
        private Point _mousepoint;
        /// <summary>
        /// Distance in pixels within which a press grabs a box edge.
        /// </summary>
        private const int PixelThreshold = 15;

        public int PenDragWidth = 3;
        public int PenLearnWidth = 2;
        public int PenRunWidth = 2;
        public int DifferenceWidth = 1;
        public int SeperatorWidth = 2;
        /// <summary>
        /// The one state object that every partial reads and draws into.
        /// </summary>
        protected CurveImageState state = new CurveImageState();
    }
    #endregion GlobalVarialbles

}

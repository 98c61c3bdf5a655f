/*
 * Lets the user find curves in a stream of realtime samples and derive trigger settings from them.
 * The constructor wires the buttons and runs a first search. OnFindCurves copies four numeric
 * settings into CurveExtract, splits the samples into curves and draws them in green. OnAutoCalc
 * joins those curves, has CurveExtract compute an average curve plus trigger level, pre-trigger
 * and duration, draws the average in red and fills the text boxes. ExtractValues then reads those
 * boxes back.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;
using System.Drawing;

namespace Talrenix.Cfm.Controller
{
    public class EasyRealtimeController
    {
        OverlappedCurve _ovcurve;
        Button _btnSendToMonitor, _btnClose, _btnAutoCalc;
        TextBox _txtTriggerLevel, _txtPreTrigger, _txtDuration;
        Label _lblPreTrigger, _lblDuration, _lblTriggerLevel, _lblExtractEnd, _lblExtractTrigger, _lblExtractStart, _lblExtractMinSamples;
        GroupBox _grpValues, _grpCurveExtract;
        Button _btnFindCurves;
        NumericUpDown _numEndWrap, _numStartWrap, _numTrigger, _numMinSamples;
        IList<ushort> _points;
        CurveGroup[] _groups;
        DrawParameters _dp;
        RealtimeInfoResponse _info;

        /// <summary>
        /// int.Parse throws if any box holds text that is not an integer, such as an empty box.
        /// </summary>
        public void ExtractValues(out int trigger, out int pretrigger, out int duration)
        {
            trigger = int.Parse(_txtTriggerLevel.Text);
            pretrigger = int.Parse(_txtPreTrigger.Text);
            duration = int.Parse(_txtDuration.Text);
        }

        public EasyRealtimeController(Control parent, IList<ushort> points, RealtimeInfoResponse info)
        {
            // Must run before the handlers below are attached, because the control fields are not
            // assigned anywhere else in this class.
            ReflectionCache.SetFields(this, parent);

            _info = info;
            _points = points;

            _btnFindCurves.Click += new System.EventHandler(OnFindCurves);
            _btnAutoCalc.Click += new System.EventHandler(OnAutoCalc);
            // Group 0 holds the found curves and group 1, drawn wider, holds the averaged curve
            // from OnAutoCalc.
            _groups = new CurveGroup[] { new CurveGroup(Color.Green), new CurveGroup(Color.Red) };
            _groups[1].PenWidth = 3;
            parent.Resize += new System.EventHandler(InvalidateCurve);
            // Runs the search once so the first display already shows curves.
            OnFindCurves(null, null);
        
        }

        private void OnFindCurves(object sender, System.EventArgs e)
        {
            // Disabled until OnAutoCalc runs again, so values from an older search cannot be sent.
            _btnSendToMonitor.Enabled = false;
            // CurveExtract is configured through static properties, so these settings must be
            // written before FindCurves.
            CurveExtract.EndWrap = (int)_numEndWrap.Value;
            CurveExtract.MinimumSamples = (int)_numMinSamples.Value;
            CurveExtract.StartWrap = (int)_numStartWrap.Value;
            CurveExtract.Threshold = (int)_numTrigger.Value;
            List<IList<int>> r = CurveExtract.FindCurves(_points);
            _groups[0].Curves.Clear();
            // Clearing the average too keeps a stale red curve from showing beside a new search.
            _groups[1].Curves.Clear();
            foreach (IList<int> i in r)
            {
                int len = Calculate.Max(i);
                // Each curve is parsed with the result of Calculate.Max over that curve as its
                // second argument.
                _groups[0].Parse(i, len);
            }
            _dp.CurveGroups = _groups;
            _dp.Calculations = Calculation.AllCurves;
            _ovcurve.HighlightEnabled = true;
            _ovcurve.SetCurves(_groups);
            _ovcurve.CurveRemoved += new System.EventHandler(InvalidateCurve);
            InvalidateCurve(null, null);
        }

        private void InvalidateCurve(object sender, System.EventArgs e)
        {
            // Clears first so the redraw does not paint over the previous frame; this also handles
            // resize and curve removal.
            _ovcurve.ClearSurface(false);
            _ovcurve.Draw(_dp);
        }

        private void OnAutoCalc(object sender, System.EventArgs e)
        {
            _ovcurve.HighlightEnabled = false;
            // All found curves are joined end to end into one sample strip before the calculation.
            List<int> sampstrip = new List<int>();
            foreach (IList<int> i in _groups[0].Curves)
            {
                sampstrip.AddRange(i);
            }
            int triggerLevel, pretrigger, duration;
            List<int> average;
            // Returns the average curve and the three trigger values through out parameters, using
            // the stored realtime info.
            CurveExtract.AutoCalculate(
                OverlappedCurve.IntToUShort(sampstrip),
                _info,
                out average,
                out triggerLevel,
                out pretrigger,
                out duration);
            int len = Calculate.Max(average);
            _groups[1].Curves.Clear();
            _groups[1].Parse(average, len);
            InvalidateCurve(null, null);
            _txtDuration.Text = duration.ToString();
            _txtPreTrigger.Text = pretrigger.ToString();
            _txtTriggerLevel.Text = triggerLevel.ToString();
            // Sending is only possible after this calculation has filled the text boxes.
            _btnSendToMonitor.Enabled = true;
        }
    }
}

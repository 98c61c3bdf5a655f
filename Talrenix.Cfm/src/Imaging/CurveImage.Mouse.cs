/*
 * Lets the user drag the learn curve's region boxes. OnMouseDown uses the rectangles that the
 * position pre-decorators last built to decide whether a press grabs a box edge or the box body.
 * OnMouseMove shifts the stored region values by each movement delta, passes them to
 * CurveImageState and invalidates, so the next paint rebuilds the rectangles. OnMouseUp ends the
 * drag. The two status decorators write the current tolerance percentages in the top-right corner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Imaging
{
    public partial class CurveImage : Control, IDecorator
    {
        /// <summary>
        /// Which part of a region box a press grabbed. An edge (Lower or Upper) moves one bound,
        /// and Box moves both.
        /// </summary>
        private enum DragLocation
        {
            Lower, Upper, Box
        }
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            Rectangle tempHrBox = state.LearnData.HRRectangle;
            Rectangle tempVrBox = state.LearnData.VRRectangle;

            // In R1/R2 style the HR rectangle is a horizontal span, so its left and right edges
            // are tested; otherwise its top and bottom are. The top edge counts as Upper because
            // it has the smaller screen Y.
            if (CfmChannel.CfmModel.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
            {
                if (Math.Abs(tempHrBox.X - e.X) < PixelThreshold)
                    _draglocationhr = DragLocation.Lower;
                else if (Math.Abs((tempHrBox.X + tempHrBox.Width) - e.X) < PixelThreshold)
                    _draglocationhr = DragLocation.Upper;
                else
                    _draglocationhr = DragLocation.Box;
            }
            else
            {
                if (Math.Abs(tempHrBox.Y - e.Y) < PixelThreshold)
                    _draglocationhr = DragLocation.Upper;
                else if (Math.Abs((tempHrBox.Y + tempHrBox.Height) - e.Y) < PixelThreshold)
                    _draglocationhr = DragLocation.Lower;
                else
                    _draglocationhr = DragLocation.Box;
            }

            // An edge within PixelThreshold pixels counts as grabbed. The left edge is tested
            // first, so it wins on a box narrower than the threshold.
            if (Math.Abs(tempVrBox.X - e.X) < PixelThreshold)
                _draglocationvr = DragLocation.Lower;
            else if (Math.Abs((tempVrBox.X + tempVrBox.Width) - e.X) < PixelThreshold)
                _draglocationvr = DragLocation.Upper;
            else
                _draglocationvr = DragLocation.Box;

            // Starting point for the movement deltas in OnMouseMove.
            _mousepoint = new Point(e.X, e.Y);
            _mousedown = true;
        }

        private void VRStatusDecorator(object sender, DecoratorEventArgs e)
        {
            ushort minus, plus;
           
            CfmOps.FindVRValues(state, out minus, out plus);

            String msg;

            if (CfmChannel.CfmModel.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
                msg = CfmOps.RM.GetString("CI_R1") + "1";
            else
                msg = CfmOps.RM.GetString("CI_VR");

            // Draws text such as "VR-: 5%,  VR+: 7%" with the region's brush, aligned to the top
            // right of the control.
            e.State.Graphics.DrawString(String.Format("{2}-: {0}%,  {2}+: {1}%", minus, plus, msg),
                state.Fonts.Tolerance, state.Brushes.VRegion, ClientRectangle, ImagingOps.TopRight);
        }

        private void HRStatusDecorator(object sender, DecoratorEventArgs e)
        {
            ushort minus, plus;

            // In R1/R2 style the values come from the second region's span instead of the HR band.
            if (CfmChannel.CfmModel.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
                CfmOps.FindReg2Values(state, out minus, out plus);
            else
                CfmOps.FindHRValues(state, out minus, out plus);

            String msg;
            if (CfmChannel.CfmModel.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
                msg = CfmOps.RM.GetString("CI_R1") + "2";
            else
                msg = CfmOps.RM.GetString("CI_HR");

            e.State.Graphics.DrawString(String.Format("{2}-: {0}%,  {2}+: {1}%", minus, plus, msg),
                state.Fonts.Tolerance, state.Brushes.HRegion, ClientRectangle, ImagingOps.TopRight);
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {

            _mousedown = false;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_mousedown)
            {
                CurveData data = state.LearnData;

                // Deltas are measured from the previous move event, not from the press point, so
                // each event applies only the new movement.
                int offsetX = e.X - _mousepoint.X;
                int offsetY = e.Y - _mousepoint.Y;

                _mousepoint = new Point(e.X, e.Y);

                // In LE1/LE2 style the HR bounds are screen Y values, moved vertically and kept
                // within the curve area. HR2 is the top edge and HR1 the bottom, so Upper moves
                // HR2 and Lower moves HR1. In any other style except R1/R2, the HR region does not
                // move.
                if (_showhr && CfmChannel.CfmModel.AnalysisStyle == AnalysisStyle.LE1_LE2)
                {
                    int top, bottom;

                    if (((top = data.HR1 + offsetY) < 0))
                        top = 0;
                    if (((bottom = data.HR2 + offsetY) < 0))
                        bottom = 0;
                    if (top > state.ActualHeight)
                        top = state.ActualHeight;
                    if (bottom > state.ActualHeight)
                        bottom = state.ActualHeight;

                    switch (_draglocationhr)
                    {
                        case DragLocation.Box:
                            CurveImageState.FindHIndexes(data, top, bottom);
                            break;
                        case DragLocation.Upper:
                            CurveImageState.FindHIndexes(data, data.HR1, bottom);
                            break;
                        case DragLocation.Lower:
                            CurveImageState.FindHIndexes(data, top, data.HR2);
                            break;
                    }
                }
                else if (_showhr && CfmChannel.CfmModel.AnalysisStyle == AnalysisStyle.R1_R2_Peak)
                {
                    // Here the second region spans VR2 to HR2 horizontally, moved by the x delta
                    // and kept within Width. Lower moves VR2, which is also the VR box's right
                    // edge.
                    int left, right;

                    if (((left = data.VR2 + offsetX) < 0))
                        left = 0;
                    if (((right = data.HR2 + offsetX) < 0))
                        right = 0;
                    if (left > Width)
                        left = Width;
                    if (right > Width)
                        right = Width;

                    switch (_draglocationhr)
                    {
                        case DragLocation.Box:
                            CurveImageState.FindR2Indexes(data, left, right);
                            break;
                        case DragLocation.Lower:
                            CurveImageState.FindR2Indexes(data, left, data.HR2);
                            break;
                        case DragLocation.Upper:
                            CurveImageState.FindR2Indexes(data, data.VR2, right);
                            break;
                    }
                }

                // The VR box uses its own drag location, so it can move during the same drag as
                // the HR region when both are shown.
                if (_showvr)
                {
                    int left, right;

                    if (((left = data.VR1 + offsetX) < 0))
                        left = 0;
                    if (((right = data.VR2 + offsetX) < 0))
                        right = 0;
                    if (left > Width)
                        left = Width;
                    if (right > Width)
                        right = Width;

                    switch (_draglocationvr)
                    {
                        case DragLocation.Box:
                            CurveImageState.FindVIndexes(data, left, right);
                            break;
                        case DragLocation.Lower:
                            CurveImageState.FindVIndexes(data, left, data.VR2);
                            break;
                        case DragLocation.Upper:
                            CurveImageState.FindVIndexes(data, data.VR1, right);
                            break;
                    }
                }

                // Repainting reruns the position pre-decorators, which rebuild the rectangles from
                // the new values.
                Invalidate();
            }
        }
    }
}

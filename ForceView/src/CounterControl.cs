/*
 * Shows four pass and fail counters of a channel in a two-column table of title and value labels.
 * The values are rewritten from each curve passed to UpdateCounters, and the titles are set by
 * Translate.
 */
using System.Globalization;
using System.Windows.Forms;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;

namespace ForceView
{
    /// <summary>
    /// The pass and fail counters of a channel as its last curve reported them.
    /// </summary>
    public class CounterControl : UserControl, ITranslatable
    {
        /// <summary>
        /// The order of these keys must match the order of the counts in UpdateCounters, since both
        /// are indexed by the same row.
        /// </summary>
        private static readonly string[] Keys = { "IO_OutputModePass", "set_IC_GrossFail", "set_IC_SigmaFail", "TR_HighInsulation" };

        private readonly Label[] _titles = new Label[Keys.Length];
        private readonly Label[] _values = new Label[Keys.Length];

        public CounterControl()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = Keys.Length };
            for (int i = 0; i < Keys.Length; i++)
            {
                _titles[i] = new Label { AutoSize = true };
                // Values read 0 and titles stay empty until the first curve and the first
                // Translate call.
                _values[i] = new Label { AutoSize = true, Text = "0" };
                table.Controls.Add(_titles[i], 0, i);
                table.Controls.Add(_values[i], 1, i);
            }
            Controls.Add(table);
        }

        public void UpdateCounters(ICurveResponse curve)
        {
            uint[] counts = { curve.CtrPass, curve.CtrFailGross, curve.CtrFailSigma, curve.CtrFailHiInsul };
            for (int i = 0; i < counts.Length; i++)
            {
                _values[i].Text = counts[i].ToString();
            }
        }

        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            for (int i = 0; i < Keys.Length; i++)
            {
                // Trimming before appending gives exactly one colon: both Pass and Pass: come out
                // as Pass:.
                _titles[i].Text = resources.GetString(Keys[i], culture).TrimEnd(':') + ":";
            }
        }
    }
}

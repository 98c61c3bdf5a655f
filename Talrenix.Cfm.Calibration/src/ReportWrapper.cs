/*
 * Writes a one-page PDF calibration report with PDFsharp. The caller fills ValuesCFM and
 * ValuesAct, one slot per PeakRange row, and sets UnitMode and ForceUnitIndex before calling
 * CreateReportPDF. That method asks for a file name and draws a header with company, monitor,
 * sensor and reference-device details. It then adds a table row for each sample whose reference
 * reading is non-zero and saves the document.
 */
using System;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Calibration
{
    /// <summary>
    /// The PDF report of a calibration: the record's details and each sample's CFM peak against the
    /// reference reading, judged against the calibration limit.
    /// </summary>
    public class ReportWrapper
    {
        public enum ConvFactor { KGF, NWT, LBS }

        public enum UnitModes { CFM1000, Unknown }

        /// <summary>
        /// A static constructor runs once, before the class is first used, so the resolver is in
        /// place before any XFont is created.
        /// </summary>
        static ReportWrapper()
        {
            // Fonts the platform does not have come from the fonts PDFsharp ships.
            GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
        }

        public UnitModes UnitMode { get; set; }

        /// <summary>
        /// Both arrays have RangeCount (8) slots indexed by sample row, and a zero in ValuesAct
        /// marks a row the report leaves out.
        /// </summary>
        public float[] ValuesCFM { get; } = new float[(int)PeakRange.RangeCount];

        public float[] ValuesAct { get; } = new float[(int)PeakRange.RangeCount];

        /// <summary>The SensorUnits value of the readings.</summary>
        public int ForceUnitIndex { get; set; }

        /// <summary>Pounds-force per unit.</summary>
        public static double GetConvFactor(ConvFactor factor)
        {
            // For example, 10 kgf times 2.20462262 is about 22.05 lbf. LBS and any other value
            // give 1.
            switch (factor)
            {
                case ConvFactor.KGF: return 2.20462262;
                case ConvFactor.NWT: return 0.224808943;
                default: return 1;
            }
        }

        /// <summary>Asks where to save the report of the channel and writes it there.</summary>
        public void CreateReportPDF(Calibrate.Information info, int channel, string title)
        {
            string path;
            // Slashes in the serial number are swapped for dashes because a file name cannot
            // contain them; serial 12/34 on channel 2 suggests CFM_SN_12-34_2.pdf. Cancelling the
            // dialog returns without writing anything.
            using (var dialog = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = "CFM_SN_" + info.CfmSerialNo.Replace('/', '-') + "_" + channel + ".pdf" })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                path = dialog.FileName;
            }

            var document = new PdfDocument();
            document.Info.Title = title;
            XGraphics g = XGraphics.FromPdfPage(document.AddPage());
            var font = new XFont("Arial", 10);
            var bold = new XFont("Arial", 10, XFontStyleEx.Bold);
            // y is the running baseline shared by the lambdas below. line draws at the current y
            // and then moves down 16 points. field draws its label at x 50 and its value at x 170
            // on the same baseline.
            double y = 60;
            Action<string, XFont, double> line = (text, f, x) =>
            {
                g.DrawString(text, f, XBrushes.Black, x, y);
                y += 16;
            };
            Action<string, string> field = (name, value) =>
            {
                g.DrawString(name, font, XBrushes.Black, 50, y);
                // A null value is drawn as an empty string instead of reaching DrawString.
                line(value ?? "", font, 170);
            };

            g.DrawString(title, new XFont("Arial", 16, XFontStyleEx.Bold), XBrushes.Black, 50, 40);
            y += 10;
            field("Date", DateTime.Now.ToString("yyyy-MM-dd"));
            field("Company", info.CompanyName);
            // A null address gives a single empty row. Otherwise each line of the address gets its
            // own row with an empty label, and TrimEnd removes the carriage return that a CRLF
            // line ending leaves behind.
            foreach (string address in (info.CompanyAddress ?? "").Split('\n'))
            {
                field("", address.TrimEnd('\r'));
            }
            y += 8;
            line("CFM monitor" + (UnitMode == UnitModes.CFM1000 ? " (CFM 1000)" : ""), bold, 50);
            field("Serial number", info.CfmSerialNo);
            field("Channel", channel.ToString());
            field("Calibration limit", "+/- " + info.CalibrationLimit + " %");
            y += 8;
            line("Sensor", bold, 50);
            // Channel 2 takes the second sensor's fields; any other channel number takes the
            // first.
            field("Part number", channel == 2 ? info.SensorPartNo2 : info.SensorPartNo1);
            field("Serial number", channel == 2 ? info.SensSerialNo2 : info.SensSerialNo1);
            y += 8;
            line("Reference device", bold, 50);
            field("Make", info.DevMake);
            field("Model", info.DevModel);
            field("Serial number", info.DevSerialNo);
            field("Date code", info.DevDateCode);
            y += 8;

            // The column heads show the name of the SensorUnits member that ForceUnitIndex maps
            // to.
            string units = ((SensorUnits)ForceUnitIndex).ToString();
            double[] columns = { 50, 110, 210, 310, 410 };
            string[] heads = { "Sample", "CFM peak (" + units + ")", "Reference (" + units + ")", "Deviation (%)", "Result" };
            for (int c = 0; c < columns.Length; c++)
            {
                g.DrawString(heads[c], bold, XBrushes.Black, columns[c], y);
            }
            g.DrawLine(XPens.Black, 50, y + 4, 480, y + 4);
            y += 18;
            for (int i = 0; i < ValuesAct.Length; i++)
            {
                // Skipping zero reference readings avoids dividing by zero below; the sample
                // number shown is still the array position plus one.
                if (ValuesAct[i] == 0)
                {
                    continue;
                }
                // The monitor's peak error relative to the reference, in percent. For example, a
                // peak of 1020 against a reference of 1000 gives 2.00, which passes a limit of 2
                // because the absolute value is compared inclusively.
                double deviation = (ValuesCFM[i] - ValuesAct[i]) * 100 / ValuesAct[i];
                string[] cells =
                {
                    (i + 1).ToString(), ValuesCFM[i].ToString("0.00"), ValuesAct[i].ToString("0.00"), deviation.ToString("0.00"),
                    Math.Abs(deviation) <= info.CalibrationLimit ? "Pass" : "Fail",
                };
                for (int c = 0; c < columns.Length; c++)
                {
                    g.DrawString(cells[c], font, XBrushes.Black, columns[c], y);
                }
                y += 16;
            }

            document.Save(path);
        }
    }
}

/*
 * A Windows Forms panel of numeric fields and labels for tolerance settings, grouped into three
 * sub-panels: an H region, the peak and V region percentages, and peak min/max with a checkbox and
 * a sensitivity field. The constructor lays out the controls first, then hands this instance to a
 * new GrossTolerancesController.
 */
#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Talrenix.Cfm.Controller;

#endregion

// ReSharper disable CheckNamespace

namespace ForceView.Settings
{
	public class GrossTolerancesControl : UserControl, IController
	{
		// ReSharper restore CheckNamespace
		#region Fields

		GrossTolerancesController _c;

		IContainer components;
		CheckBox _chkHighInsulation;
		Label _lblHighSensitivity;
		Label _lblBasicSensitivity;
		Label _lblHRegion;
		Label _lblPeakMax;
		Label _lblPeakMin;
		Label _lblUpper;
		Label _lblLower;
		Label _lblPeak;
		NumericUpDown _numBasicSensitivity;
		NumericUpDown _numPeakMin;
		NumericUpDown _numPeakMax;
		/// <summary>
		/// Created disabled in InitializeComponent.
		/// </summary>
		NumericUpDown _numHISensitivity;
		NumericUpDown _numPeakHigh;
		NumericUpDown _numPeakLow;
		NumericUpDown _numHLow;
		NumericUpDown _numHHigh;
		Panel _pnl3g;
		Panel _pnlBasic;
		NumericUpDown _numVHigh;
		NumericUpDown _numVLow;
		Label _lblVRegion;
		Panel _pnlAdv;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructs a new instance of the GrossTolerancesControl class.
		/// </summary>
		public GrossTolerancesControl()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so every control field is already assigned when the
			// controller receives this instance.
			_c = new GrossTolerancesController(this);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the controller built in the constructor.
		/// </summary>
		public ControllerBase Controller
		{
			get { return _c; }
		}

		#endregion

		#region Disposal

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// BeginInit and SuspendLayout defer each control's initialization and layout until all of
		/// its properties are set. The percentage fields pair one decimal place with a 0.1
		/// increment.
		/// </summary>
		void InitializeComponent()
		{
			_chkHighInsulation = new CheckBox();
			_lblHighSensitivity = new Label();
			_lblBasicSensitivity = new Label();
			_lblHRegion = new Label();
			_lblPeakMax = new Label();
			_lblPeakMin = new Label();
			_lblUpper = new Label();
			_lblLower = new Label();
			_lblPeak = new Label();
			_numBasicSensitivity = new NumericUpDown();
			_numPeakMin = new NumericUpDown();
			_numPeakMax = new NumericUpDown();
			_numHISensitivity = new NumericUpDown();
			_numPeakHigh = new NumericUpDown();
			_numPeakLow = new NumericUpDown();
			_numHLow = new NumericUpDown();
			_numHHigh = new NumericUpDown();
			_pnl3g = new Panel();
			_pnlBasic = new Panel();
			_numVHigh = new NumericUpDown();
			_numVLow = new NumericUpDown();
			_lblVRegion = new Label();
			_pnlAdv = new Panel();
			Label lblPeakMaxUnits = new Label();
			Label lblPeakMinUnits = new Label();
			Label lblPercent1 = new Label();
			Label lblPercent2 = new Label();
			Label lblPercent3 = new Label();
			((ISupportInitialize)_numBasicSensitivity).BeginInit();
			((ISupportInitialize)_numPeakMin).BeginInit();
			((ISupportInitialize)_numPeakMax).BeginInit();
			((ISupportInitialize)_numHISensitivity).BeginInit();
			((ISupportInitialize)_numPeakHigh).BeginInit();
			((ISupportInitialize)_numPeakLow).BeginInit();
			((ISupportInitialize)_numHLow).BeginInit();
			((ISupportInitialize)_numHHigh).BeginInit();
			_pnl3g.SuspendLayout();
			_pnlBasic.SuspendLayout();
			((ISupportInitialize)_numVHigh).BeginInit();
			((ISupportInitialize)_numVLow).BeginInit();
			_pnlAdv.SuspendLayout();
			SuspendLayout();
			//
			// lblPeakMaxUnits
			//
			lblPeakMaxUnits.AutoSize = true;
			lblPeakMaxUnits.BackColor = SystemColors.Control;
			lblPeakMaxUnits.Location = new Point(184, 33);
			lblPeakMaxUnits.Name = "lblPeakMaxUnits";
			lblPeakMaxUnits.Size = new Size(19, 18);
			lblPeakMaxUnits.TabIndex = 18;
			lblPeakMaxUnits.Text = "lb";
			//
			// lblPeakMinUnits
			//
			lblPeakMinUnits.AutoSize = true;
			lblPeakMinUnits.BackColor = SystemColors.Control;
			lblPeakMinUnits.Location = new Point(184, 4);
			lblPeakMinUnits.Name = "lblPeakMinUnits";
			lblPeakMinUnits.Size = new Size(19, 18);
			lblPeakMinUnits.TabIndex = 15;
			lblPeakMinUnits.Text = "lb";
			//
			// lblPercent1
			//
			lblPercent1.AutoSize = true;
			lblPercent1.BackColor = SystemColors.Control;
			lblPercent1.Location = new Point(247, 5);
			lblPercent1.Name = "lblpercent1";
			lblPercent1.Size = new Size(16, 18);
			lblPercent1.TabIndex = 22;
			lblPercent1.Text = "%";
			//
			// lblPercent2
			//
			lblPercent2.AutoSize = true;
			lblPercent2.BackColor = SystemColors.Control;
			lblPercent2.Location = new Point(250, 4);
			lblPercent2.Name = "lblpercent2";
			lblPercent2.Size = new Size(16, 18);
			lblPercent2.TabIndex = 25;
			lblPercent2.Text = "%";
			//
			// lblPercent3
			//
			lblPercent3.AutoSize = true;
			lblPercent3.BackColor = SystemColors.Control;
			lblPercent3.Location = new Point(247, 64);
			lblPercent3.Name = "lblpercent3";
			lblPercent3.Size = new Size(16, 18);
			lblPercent3.TabIndex = 30;
			lblPercent3.Text = "%";
			//
			// _chkHighInsulation
			//
			_chkHighInsulation.AutoSize = true;
			_chkHighInsulation.BackColor = SystemColors.Control;
			_chkHighInsulation.Location = new Point(3, 91);
			_chkHighInsulation.Margin = new Padding(3, 4, 3, 4);
			_chkHighInsulation.Name = "_chkHighInsulation";
			_chkHighInsulation.Size = new Size(77, 22);
			_chkHighInsulation.TabIndex = 19;
			_chkHighInsulation.Text = "Enabled";
			_chkHighInsulation.UseVisualStyleBackColor = false;
			//
			// _lblHighSensitivity
			//
			_lblHighSensitivity.AutoSize = true;
			_lblHighSensitivity.BackColor = SystemColors.Control;
			_lblHighSensitivity.Location = new Point(12, 120);
			_lblHighSensitivity.Name = "_lblHighSensitivity";
			_lblHighSensitivity.Size = new Size(80, 18);
			_lblHighSensitivity.TabIndex = 20;
			_lblHighSensitivity.Text = "Sensitivity:";
			//
			// _lblBasicSensitivity
			//
			_lblBasicSensitivity.AutoSize = true;
			_lblBasicSensitivity.BackColor = SystemColors.Control;
			_lblBasicSensitivity.Location = new Point(3, 7);
			_lblBasicSensitivity.Name = "_lblBasicSensitivity";
			_lblBasicSensitivity.Size = new Size(154, 18);
			_lblBasicSensitivity.TabIndex = 0;
			_lblBasicSensitivity.Text = "Basic mode sensitivity:";
			//
			// _lblHRegion
			//
			_lblHRegion.AutoSize = true;
			_lblHRegion.BackColor = SystemColors.Control;
			_lblHRegion.Location = new Point(3, 4);
			_lblHRegion.Name = "_lblHRegion";
			_lblHRegion.Size = new Size(71, 18);
			_lblHRegion.TabIndex = 7;
			_lblHRegion.Text = "H. region:";
			//
			// _lblPeakMax
			//
			_lblPeakMax.AutoSize = true;
			_lblPeakMax.BackColor = SystemColors.Control;
			_lblPeakMax.Location = new Point(3, 33);
			_lblPeakMax.Name = "_lblPeakMax";
			_lblPeakMax.Size = new Size(72, 18);
			_lblPeakMax.TabIndex = 16;
			_lblPeakMax.Text = "Peak max.";
			//
			// _lblPeakMin
			//
			_lblPeakMin.AutoSize = true;
			_lblPeakMin.BackColor = SystemColors.Control;
			_lblPeakMin.Location = new Point(3, 4);
			_lblPeakMin.Name = "_lblPeakMin";
			_lblPeakMin.Size = new Size(70, 18);
			_lblPeakMin.TabIndex = 13;
			_lblPeakMin.Text = "Peak min.";
			//
			// _lblUpper
			//
			_lblUpper.AutoSize = true;
			_lblUpper.BackColor = SystemColors.Control;
			_lblUpper.Location = new Point(184, 44);
			_lblUpper.Name = "_lblUpper";
			_lblUpper.Size = new Size(68, 18);
			_lblUpper.TabIndex = 3;
			_lblUpper.Text = "Upper (%)";
			//
			// _lblLower
			//
			_lblLower.AutoSize = true;
			_lblLower.BackColor = SystemColors.Control;
			_lblLower.Location = new Point(111, 44);
			_lblLower.Name = "_lblLower";
			_lblLower.Size = new Size(69, 18);
			_lblLower.TabIndex = 2;
			_lblLower.Text = "Lower (%)";
			//
			// _lblPeak
			//
			_lblPeak.AutoSize = true;
			_lblPeak.BackColor = SystemColors.Control;
			_lblPeak.Location = new Point(0, 5);
			_lblPeak.Name = "_lblPeak";
			_lblPeak.Size = new Size(43, 18);
			_lblPeak.TabIndex = 4;
			_lblPeak.Text = "Peak:";
			//
			// _numBasicSensitivity
			//
			_numBasicSensitivity.Location = new Point(187, 5);
			_numBasicSensitivity.Margin = new Padding(2);
			_numBasicSensitivity.Name = "_numBasicSensitivity";
			_numBasicSensitivity.Size = new Size(61, 23);
			_numBasicSensitivity.TabIndex = 1;
			_numBasicSensitivity.TextAlign = HorizontalAlignment.Right;
			//
			// _numPeakMin
			//
			_numPeakMin.Location = new Point(114, 2);
			_numPeakMin.Margin = new Padding(2);
			_numPeakMin.Name = "_numPeakMin";
			_numPeakMin.Size = new Size(61, 23);
			_numPeakMin.TabIndex = 14;
			_numPeakMin.TextAlign = HorizontalAlignment.Right;
			//
			// _numPeakMax
			//
			_numPeakMax.Location = new Point(114, 32);
			_numPeakMax.Margin = new Padding(2);
			_numPeakMax.Name = "_numPeakMax";
			_numPeakMax.Size = new Size(61, 23);
			_numPeakMax.TabIndex = 17;
			_numPeakMax.TextAlign = HorizontalAlignment.Right;
			//
			// _numHISensitivity
			//
			_numHISensitivity.Enabled = false;
			_numHISensitivity.Location = new Point(114, 118);
			_numHISensitivity.Margin = new Padding(2);
			_numHISensitivity.Name = "_numHISensitivity";
			_numHISensitivity.Size = new Size(61, 23);
			_numHISensitivity.TabIndex = 21;
			_numHISensitivity.TextAlign = HorizontalAlignment.Right;
			//
			// _numPeakHigh
			//
			_numPeakHigh.DecimalPlaces = 1;
			_numPeakHigh.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			_numPeakHigh.Location = new Point(181, 3);
			_numPeakHigh.Margin = new Padding(2);
			_numPeakHigh.Name = "_numPeakHigh";
			_numPeakHigh.Size = new Size(61, 23);
			_numPeakHigh.TabIndex = 6;
			_numPeakHigh.TextAlign = HorizontalAlignment.Right;
			//
			// _numPeakLow
			//
			_numPeakLow.DecimalPlaces = 1;
			_numPeakLow.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			_numPeakLow.Location = new Point(111, 3);
			_numPeakLow.Margin = new Padding(2);
			_numPeakLow.Name = "_numPeakLow";
			_numPeakLow.Size = new Size(61, 23);
			_numPeakLow.TabIndex = 5;
			_numPeakLow.TextAlign = HorizontalAlignment.Right;
			//
			// _numHLow
			//
			_numHLow.DecimalPlaces = 1;
			_numHLow.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			_numHLow.Location = new Point(114, 2);
			_numHLow.Margin = new Padding(2);
			_numHLow.Name = "_numHLow";
			_numHLow.Size = new Size(61, 23);
			_numHLow.TabIndex = 8;
			_numHLow.TextAlign = HorizontalAlignment.Right;
			//
			// _numHHigh
			//
			_numHHigh.DecimalPlaces = 1;
			_numHHigh.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			_numHHigh.Location = new Point(184, 2);
			_numHHigh.Margin = new Padding(2);
			_numHHigh.Name = "_numHHigh";
			_numHHigh.Size = new Size(61, 23);
			_numHHigh.TabIndex = 9;
			_numHHigh.TextAlign = HorizontalAlignment.Right;
			//
			// _pnl3g
			//
			_pnl3g.Controls.Add(_numPeakMin);
			_pnl3g.Controls.Add(_lblPeakMin);
			_pnl3g.Controls.Add(_lblPeakMax);
			_pnl3g.Controls.Add(lblPeakMinUnits);
			_pnl3g.Controls.Add(lblPeakMaxUnits);
			_pnl3g.Controls.Add(_lblHighSensitivity);
			_pnl3g.Controls.Add(_chkHighInsulation);
			_pnl3g.Controls.Add(_numPeakMax);
			_pnl3g.Controls.Add(_numHISensitivity);
			_pnl3g.Location = new Point(0, 160);
			_pnl3g.Name = "_pnl3g";
			_pnl3g.Size = new Size(310, 167);
			_pnl3g.TabIndex = 25;
			//
			// _pnlBasic
			//
			_pnlBasic.Controls.Add(lblPercent2);
			_pnlBasic.Controls.Add(_numHHigh);
			_pnlBasic.Controls.Add(_numHLow);
			_pnlBasic.Controls.Add(_lblHRegion);
			_pnlBasic.Location = new Point(0, 92);
			_pnlBasic.Name = "_pnlBasic";
			_pnlBasic.Size = new Size(299, 28);
			_pnlBasic.TabIndex = 26;
			//
			// _numVHigh
			//
			_numVHigh.DecimalPlaces = 1;
			_numVHigh.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			_numVHigh.Location = new Point(181, 62);
			_numVHigh.Margin = new Padding(2);
			_numVHigh.Name = "_numVHigh";
			_numVHigh.Size = new Size(61, 23);
			_numVHigh.TabIndex = 29;
			_numVHigh.TextAlign = HorizontalAlignment.Right;
			//
			// _numVLow
			//
			_numVLow.DecimalPlaces = 1;
			_numVLow.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			_numVLow.Location = new Point(111, 62);
			_numVLow.Margin = new Padding(2);
			_numVLow.Name = "_numVLow";
			_numVLow.Size = new Size(61, 23);
			_numVLow.TabIndex = 28;
			_numVLow.TextAlign = HorizontalAlignment.Right;
			//
			// _lblVRegion
			//
			_lblVRegion.AutoSize = true;
			_lblVRegion.BackColor = SystemColors.Control;
			_lblVRegion.Location = new Point(0, 64);
			_lblVRegion.Name = "_lblVRegion";
			_lblVRegion.Size = new Size(71, 18);
			_lblVRegion.TabIndex = 27;
			_lblVRegion.Text = "V. region:";
			//
			// _pnlAdv
			//
			_pnlAdv.Controls.Add(lblPercent3);
			_pnlAdv.Controls.Add(_numVHigh);
			_pnlAdv.Controls.Add(_numVLow);
			_pnlAdv.Controls.Add(_lblVRegion);
			_pnlAdv.Controls.Add(lblPercent1);
			_pnlAdv.Controls.Add(_numPeakHigh);
			_pnlAdv.Controls.Add(_numPeakLow);
			_pnlAdv.Controls.Add(_lblPeak);
			_pnlAdv.Location = new Point(3, 61);
			_pnlAdv.Name = "_pnlAdv";
			_pnlAdv.Size = new Size(307, 87);
			_pnlAdv.TabIndex = 31;
			//
			// GrossTolerancesControl
			//
			AutoScaleDimensions = new SizeF(7f, 18f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_pnlBasic);
			Controls.Add(_pnlAdv);
			Controls.Add(_numBasicSensitivity);
			Controls.Add(_lblBasicSensitivity);
			Controls.Add(_lblUpper);
			Controls.Add(_lblLower);
			Controls.Add(_pnl3g);
			Font = new Font("Trebuchet MS", 10f);
			Margin = new Padding(3, 4, 3, 4);
			Name = "GrossTolerancesControl";
			Size = new Size(313, 350);
			((ISupportInitialize)_numBasicSensitivity).EndInit();
			((ISupportInitialize)_numPeakMin).EndInit();
			((ISupportInitialize)_numPeakMax).EndInit();
			((ISupportInitialize)_numHISensitivity).EndInit();
			((ISupportInitialize)_numPeakHigh).EndInit();
			((ISupportInitialize)_numPeakLow).EndInit();
			((ISupportInitialize)_numHLow).EndInit();
			((ISupportInitialize)_numHHigh).EndInit();
			_pnl3g.ResumeLayout(false);
			_pnl3g.PerformLayout();
			_pnlBasic.ResumeLayout(false);
			_pnlBasic.PerformLayout();
			((ISupportInitialize)_numVHigh).EndInit();
			((ISupportInitialize)_numVLow).EndInit();
			_pnlAdv.ResumeLayout(false);
			_pnlAdv.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}

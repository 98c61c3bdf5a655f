using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Talrenix.Cfm.Calibration
{
	partial class CalibrationForm
	{
		private IContainer components;
		private GroupBox _grpCalData;
		private Label _lblRange1;
		private Label _lblCfmPeak;
		private Label _lblCalDevice;
		private Label _lblForceRange;
		private TextBox _txtCalData1;
		private Label _lblPeak8;
		private TextBox _txtCalData8;
		private Label _lblRange8;
		private Label _lblPeak7;
		private TextBox _txtCalData7;
		private Label _lblRange7;
		private Label _lblPeak6;
		private TextBox _txtCalData6;
		private Label _lblRange6;
		private Label _lblPeak5;
		private TextBox _txtCalData5;
		private Label _lblRange5;
		private Label _lblPeak4;
		private TextBox _txtCalData4;
		private Label _lblRange4;
		private Label _lblPeak3;
		private TextBox _txtCalData3;
		private Label _lblRange3;
		private Label _lblPeak2;
		private TextBox _txtCalData2;
		private Label _lblRange2;
		private Label _lblPeak1;
		private ComboBox _cboUnits;
		private Label _lblUnits;
		private Label _lblCfmPeakForce;
		private Label _lblPeakActual;
		private Button _cmdPeakEnter;
		private Button _cmdCalibrate;
		private Button _cmdClear;
		private ToolTip _toolTip1;
		private Button _cmdReport;
		private Button _cmdClose;
        private Label _lblCurSensRange;
        private Button _cmdReset8;
        private Button _cmdReset7;
        private Button _cmdReset6;
        private Button _cmdReset5;
        private Button _cmdReset4;
        private Button _cmdReset3;
        private Button _cmdReset2;
        private Button _cmdReset1;

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationForm));
            this._grpCalData = new System.Windows.Forms.GroupBox();
            this._cmdReset8 = new System.Windows.Forms.Button();
            this._cmdReset7 = new System.Windows.Forms.Button();
            this._cmdReset6 = new System.Windows.Forms.Button();
            this._cmdReset5 = new System.Windows.Forms.Button();
            this._cmdReset4 = new System.Windows.Forms.Button();
            this._cmdReset3 = new System.Windows.Forms.Button();
            this._cmdReset2 = new System.Windows.Forms.Button();
            this._cmdReset1 = new System.Windows.Forms.Button();
            this._lblPeak8 = new System.Windows.Forms.Label();
            this._txtCalData8 = new System.Windows.Forms.TextBox();
            this._lblRange8 = new System.Windows.Forms.Label();
            this._lblPeak7 = new System.Windows.Forms.Label();
            this._txtCalData7 = new System.Windows.Forms.TextBox();
            this._lblRange7 = new System.Windows.Forms.Label();
            this._lblPeak6 = new System.Windows.Forms.Label();
            this._txtCalData6 = new System.Windows.Forms.TextBox();
            this._lblRange6 = new System.Windows.Forms.Label();
            this._lblPeak5 = new System.Windows.Forms.Label();
            this._txtCalData5 = new System.Windows.Forms.TextBox();
            this._lblRange5 = new System.Windows.Forms.Label();
            this._lblPeak4 = new System.Windows.Forms.Label();
            this._txtCalData4 = new System.Windows.Forms.TextBox();
            this._lblRange4 = new System.Windows.Forms.Label();
            this._lblPeak3 = new System.Windows.Forms.Label();
            this._txtCalData3 = new System.Windows.Forms.TextBox();
            this._lblRange3 = new System.Windows.Forms.Label();
            this._lblPeak2 = new System.Windows.Forms.Label();
            this._txtCalData2 = new System.Windows.Forms.TextBox();
            this._lblRange2 = new System.Windows.Forms.Label();
            this._lblPeak1 = new System.Windows.Forms.Label();
            this._lblCfmPeak = new System.Windows.Forms.Label();
            this._lblCalDevice = new System.Windows.Forms.Label();
            this._lblForceRange = new System.Windows.Forms.Label();
            this._txtCalData1 = new System.Windows.Forms.TextBox();
            this._lblRange1 = new System.Windows.Forms.Label();
            this._cboUnits = new System.Windows.Forms.ComboBox();
            this._lblUnits = new System.Windows.Forms.Label();
            this._lblCfmPeakForce = new System.Windows.Forms.Label();
            this._lblPeakActual = new System.Windows.Forms.Label();
            this._toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._cmdClose = new System.Windows.Forms.Button();
            this._cmdReport = new System.Windows.Forms.Button();
            this._cmdClear = new System.Windows.Forms.Button();
            this._cmdCalibrate = new System.Windows.Forms.Button();
            this._cmdPeakEnter = new System.Windows.Forms.Button();
            this._lblCurSensRange = new System.Windows.Forms.Label();
            this._grpCalData.SuspendLayout();
            this.SuspendLayout();
            // 
            // _grpCalData
            // 
            this._grpCalData.Controls.Add(this._cmdReset8);
            this._grpCalData.Controls.Add(this._cmdReset7);
            this._grpCalData.Controls.Add(this._cmdReset6);
            this._grpCalData.Controls.Add(this._cmdReset5);
            this._grpCalData.Controls.Add(this._cmdReset4);
            this._grpCalData.Controls.Add(this._cmdReset3);
            this._grpCalData.Controls.Add(this._cmdReset2);
            this._grpCalData.Controls.Add(this._cmdReset1);
            this._grpCalData.Controls.Add(this._lblPeak8);
            this._grpCalData.Controls.Add(this._txtCalData8);
            this._grpCalData.Controls.Add(this._lblRange8);
            this._grpCalData.Controls.Add(this._lblPeak7);
            this._grpCalData.Controls.Add(this._txtCalData7);
            this._grpCalData.Controls.Add(this._lblRange7);
            this._grpCalData.Controls.Add(this._lblPeak6);
            this._grpCalData.Controls.Add(this._txtCalData6);
            this._grpCalData.Controls.Add(this._lblRange6);
            this._grpCalData.Controls.Add(this._lblPeak5);
            this._grpCalData.Controls.Add(this._txtCalData5);
            this._grpCalData.Controls.Add(this._lblRange5);
            this._grpCalData.Controls.Add(this._lblPeak4);
            this._grpCalData.Controls.Add(this._txtCalData4);
            this._grpCalData.Controls.Add(this._lblRange4);
            this._grpCalData.Controls.Add(this._lblPeak3);
            this._grpCalData.Controls.Add(this._txtCalData3);
            this._grpCalData.Controls.Add(this._lblRange3);
            this._grpCalData.Controls.Add(this._lblPeak2);
            this._grpCalData.Controls.Add(this._txtCalData2);
            this._grpCalData.Controls.Add(this._lblRange2);
            this._grpCalData.Controls.Add(this._lblPeak1);
            this._grpCalData.Controls.Add(this._lblCfmPeak);
            this._grpCalData.Controls.Add(this._lblCalDevice);
            this._grpCalData.Controls.Add(this._lblForceRange);
            this._grpCalData.Controls.Add(this._txtCalData1);
            this._grpCalData.Controls.Add(this._lblRange1);
            this._grpCalData.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpCalData.Location = new System.Drawing.Point(15, 18);
            this._grpCalData.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._grpCalData.Name = "_grpCalData";
            this._grpCalData.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._grpCalData.Size = new System.Drawing.Size(672, 331);
            this._grpCalData.TabIndex = 9;
            this._grpCalData.TabStop = false;
            this._grpCalData.Text = "Calibration Data";
            // 
            // _cmdReset8
            // 
            this._cmdReset8.FlatAppearance.BorderSize = 0;
            this._cmdReset8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cmdReset8.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.cross;
            this._cmdReset8.Location = new System.Drawing.Point(629, 283);
            this._cmdReset8.Name = "_cmdReset8";
            this._cmdReset8.Size = new System.Drawing.Size(27, 23);
            this._cmdReset8.TabIndex = 34;
            this._cmdReset8.Tag = "7";
            this._cmdReset8.UseVisualStyleBackColor = true;
            this._cmdReset8.Visible = false;
            this._cmdReset8.Click += new System.EventHandler(this.OnResetClick);
            // 
            // _cmdReset7
            // 
            this._cmdReset7.FlatAppearance.BorderSize = 0;
            this._cmdReset7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cmdReset7.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.cross;
            this._cmdReset7.Location = new System.Drawing.Point(629, 251);
            this._cmdReset7.Name = "_cmdReset7";
            this._cmdReset7.Size = new System.Drawing.Size(27, 23);
            this._cmdReset7.TabIndex = 33;
            this._cmdReset7.Tag = "6";
            this._cmdReset7.UseVisualStyleBackColor = true;
            this._cmdReset7.Visible = false;
            this._cmdReset7.Click += new System.EventHandler(this.OnResetClick);
            // 
            // _cmdReset6
            // 
            this._cmdReset6.FlatAppearance.BorderSize = 0;
            this._cmdReset6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cmdReset6.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.cross;
            this._cmdReset6.Location = new System.Drawing.Point(629, 219);
            this._cmdReset6.Name = "_cmdReset6";
            this._cmdReset6.Size = new System.Drawing.Size(27, 23);
            this._cmdReset6.TabIndex = 32;
            this._cmdReset6.Tag = "5";
            this._cmdReset6.UseVisualStyleBackColor = true;
            this._cmdReset6.Visible = false;
            this._cmdReset6.Click += new System.EventHandler(this.OnResetClick);
            // 
            // _cmdReset5
            // 
            this._cmdReset5.FlatAppearance.BorderSize = 0;
            this._cmdReset5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cmdReset5.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.cross;
            this._cmdReset5.Location = new System.Drawing.Point(629, 187);
            this._cmdReset5.Name = "_cmdReset5";
            this._cmdReset5.Size = new System.Drawing.Size(27, 23);
            this._cmdReset5.TabIndex = 31;
            this._cmdReset5.Tag = "4";
            this._cmdReset5.UseVisualStyleBackColor = true;
            this._cmdReset5.Visible = false;
            this._cmdReset5.Click += new System.EventHandler(this.OnResetClick);
            // 
            // _cmdReset4
            // 
            this._cmdReset4.FlatAppearance.BorderSize = 0;
            this._cmdReset4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cmdReset4.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.cross;
            this._cmdReset4.Location = new System.Drawing.Point(629, 155);
            this._cmdReset4.Name = "_cmdReset4";
            this._cmdReset4.Size = new System.Drawing.Size(27, 23);
            this._cmdReset4.TabIndex = 30;
            this._cmdReset4.Tag = "3";
            this._cmdReset4.UseVisualStyleBackColor = true;
            this._cmdReset4.Visible = false;
            this._cmdReset4.Click += new System.EventHandler(this.OnResetClick);
            // 
            // _cmdReset3
            // 
            this._cmdReset3.FlatAppearance.BorderSize = 0;
            this._cmdReset3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cmdReset3.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.cross;
            this._cmdReset3.Location = new System.Drawing.Point(629, 123);
            this._cmdReset3.Name = "_cmdReset3";
            this._cmdReset3.Size = new System.Drawing.Size(27, 23);
            this._cmdReset3.TabIndex = 29;
            this._cmdReset3.Tag = "2";
            this._cmdReset3.UseVisualStyleBackColor = true;
            this._cmdReset3.Visible = false;
            this._cmdReset3.Click += new System.EventHandler(this.OnResetClick);
            // 
            // _cmdReset2
            // 
            this._cmdReset2.FlatAppearance.BorderSize = 0;
            this._cmdReset2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cmdReset2.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.cross;
            this._cmdReset2.Location = new System.Drawing.Point(629, 91);
            this._cmdReset2.Name = "_cmdReset2";
            this._cmdReset2.Size = new System.Drawing.Size(27, 23);
            this._cmdReset2.TabIndex = 28;
            this._cmdReset2.Tag = "1";
            this._cmdReset2.UseVisualStyleBackColor = true;
            this._cmdReset2.Visible = false;
            this._cmdReset2.Click += new System.EventHandler(this.OnResetClick);
            // 
            // _cmdReset1
            // 
            this._cmdReset1.FlatAppearance.BorderSize = 0;
            this._cmdReset1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cmdReset1.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.cross;
            this._cmdReset1.Location = new System.Drawing.Point(629, 59);
            this._cmdReset1.Name = "_cmdReset1";
            this._cmdReset1.Size = new System.Drawing.Size(27, 23);
            this._cmdReset1.TabIndex = 27;
            this._cmdReset1.Tag = "0";
            this._cmdReset1.UseVisualStyleBackColor = true;
            this._cmdReset1.Visible = false;
            this._cmdReset1.Click += new System.EventHandler(this.OnResetClick);
            // 
            // _lblPeak8
            // 
            this._lblPeak8.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak8.ForeColor = System.Drawing.Color.Orange;
            this._lblPeak8.Location = new System.Drawing.Point(358, 285);
            this._lblPeak8.Name = "_lblPeak8";
            this._lblPeak8.Size = new System.Drawing.Size(99, 23);
            this._lblPeak8.TabIndex = 25;
            this._lblPeak8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _txtCalData8
            // 
            this._txtCalData8.Enabled = false;
            this._txtCalData8.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalData8.ForeColor = System.Drawing.Color.SteelBlue;
            this._txtCalData8.Location = new System.Drawing.Point(528, 283);
            this._txtCalData8.Margin = new System.Windows.Forms.Padding(4);
            this._txtCalData8.Name = "_txtCalData8";
            this._txtCalData8.Size = new System.Drawing.Size(99, 23);
            this._txtCalData8.TabIndex = 7;
            this._txtCalData8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._txtCalData8.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _lblRange8
            // 
            this._lblRange8.AutoSize = true;
            this._lblRange8.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRange8.ForeColor = System.Drawing.Color.Gray;
            this._lblRange8.Location = new System.Drawing.Point(21, 286);
            this._lblRange8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblRange8.Name = "_lblRange8";
            this._lblRange8.Size = new System.Drawing.Size(201, 18);
            this._lblRange8.TabIndex = 16;
            this._lblRange8.Text = "15.6 - 17.8 kN ( 3500 - 3999 LB )";
            // 
            // _lblPeak7
            // 
            this._lblPeak7.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak7.ForeColor = System.Drawing.Color.Orange;
            this._lblPeak7.Location = new System.Drawing.Point(358, 253);
            this._lblPeak7.Name = "_lblPeak7";
            this._lblPeak7.Size = new System.Drawing.Size(99, 23);
            this._lblPeak7.TabIndex = 24;
            this._lblPeak7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _txtCalData7
            // 
            this._txtCalData7.Enabled = false;
            this._txtCalData7.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalData7.ForeColor = System.Drawing.Color.SteelBlue;
            this._txtCalData7.Location = new System.Drawing.Point(528, 251);
            this._txtCalData7.Margin = new System.Windows.Forms.Padding(4);
            this._txtCalData7.Name = "_txtCalData7";
            this._txtCalData7.Size = new System.Drawing.Size(99, 23);
            this._txtCalData7.TabIndex = 6;
            this._txtCalData7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._txtCalData7.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _lblRange7
            // 
            this._lblRange7.AutoSize = true;
            this._lblRange7.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRange7.ForeColor = System.Drawing.Color.Gray;
            this._lblRange7.Location = new System.Drawing.Point(21, 254);
            this._lblRange7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblRange7.Name = "_lblRange7";
            this._lblRange7.Size = new System.Drawing.Size(201, 18);
            this._lblRange7.TabIndex = 15;
            this._lblRange7.Text = "13.3 - 15.6 kN ( 3000 - 3499 LB )";
            // 
            // _lblPeak6
            // 
            this._lblPeak6.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak6.ForeColor = System.Drawing.Color.Orange;
            this._lblPeak6.Location = new System.Drawing.Point(358, 221);
            this._lblPeak6.Name = "_lblPeak6";
            this._lblPeak6.Size = new System.Drawing.Size(99, 23);
            this._lblPeak6.TabIndex = 23;
            this._lblPeak6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _txtCalData6
            // 
            this._txtCalData6.Enabled = false;
            this._txtCalData6.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalData6.ForeColor = System.Drawing.Color.SteelBlue;
            this._txtCalData6.Location = new System.Drawing.Point(528, 219);
            this._txtCalData6.Margin = new System.Windows.Forms.Padding(4);
            this._txtCalData6.Name = "_txtCalData6";
            this._txtCalData6.Size = new System.Drawing.Size(99, 23);
            this._txtCalData6.TabIndex = 5;
            this._txtCalData6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._txtCalData6.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _lblRange6
            // 
            this._lblRange6.AutoSize = true;
            this._lblRange6.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRange6.ForeColor = System.Drawing.Color.Gray;
            this._lblRange6.Location = new System.Drawing.Point(21, 222);
            this._lblRange6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblRange6.Name = "_lblRange6";
            this._lblRange6.Size = new System.Drawing.Size(193, 18);
            this._lblRange6.TabIndex = 14;
            this._lblRange6.Text = "11.1 - 13.3 kN ( 2500-2999 LB )";
            // 
            // _lblPeak5
            // 
            this._lblPeak5.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak5.ForeColor = System.Drawing.Color.Orange;
            this._lblPeak5.Location = new System.Drawing.Point(358, 189);
            this._lblPeak5.Name = "_lblPeak5";
            this._lblPeak5.Size = new System.Drawing.Size(99, 23);
            this._lblPeak5.TabIndex = 22;
            this._lblPeak5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _txtCalData5
            // 
            this._txtCalData5.Enabled = false;
            this._txtCalData5.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalData5.ForeColor = System.Drawing.Color.SteelBlue;
            this._txtCalData5.Location = new System.Drawing.Point(528, 187);
            this._txtCalData5.Margin = new System.Windows.Forms.Padding(4);
            this._txtCalData5.Name = "_txtCalData5";
            this._txtCalData5.Size = new System.Drawing.Size(99, 23);
            this._txtCalData5.TabIndex = 4;
            this._txtCalData5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._txtCalData5.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _lblRange5
            // 
            this._lblRange5.AutoSize = true;
            this._lblRange5.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRange5.ForeColor = System.Drawing.Color.Gray;
            this._lblRange5.Location = new System.Drawing.Point(21, 189);
            this._lblRange5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblRange5.Name = "_lblRange5";
            this._lblRange5.Size = new System.Drawing.Size(194, 18);
            this._lblRange5.TabIndex = 13;
            this._lblRange5.Text = "8.9 - 11.1 kN ( 2000 - 2499 LB )";
            // 
            // _lblPeak4
            // 
            this._lblPeak4.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak4.ForeColor = System.Drawing.Color.Orange;
            this._lblPeak4.Location = new System.Drawing.Point(358, 157);
            this._lblPeak4.Name = "_lblPeak4";
            this._lblPeak4.Size = new System.Drawing.Size(99, 23);
            this._lblPeak4.TabIndex = 21;
            this._lblPeak4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _txtCalData4
            // 
            this._txtCalData4.Enabled = false;
            this._txtCalData4.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalData4.ForeColor = System.Drawing.Color.SteelBlue;
            this._txtCalData4.Location = new System.Drawing.Point(528, 155);
            this._txtCalData4.Margin = new System.Windows.Forms.Padding(4);
            this._txtCalData4.Name = "_txtCalData4";
            this._txtCalData4.Size = new System.Drawing.Size(99, 23);
            this._txtCalData4.TabIndex = 3;
            this._txtCalData4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._txtCalData4.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _lblRange4
            // 
            this._lblRange4.AutoSize = true;
            this._lblRange4.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRange4.ForeColor = System.Drawing.Color.Gray;
            this._lblRange4.Location = new System.Drawing.Point(21, 158);
            this._lblRange4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblRange4.Name = "_lblRange4";
            this._lblRange4.Size = new System.Drawing.Size(187, 18);
            this._lblRange4.TabIndex = 12;
            this._lblRange4.Text = "6.7 - 8.9 kN ( 1500 - 1999 LB )";
            // 
            // _lblPeak3
            // 
            this._lblPeak3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak3.ForeColor = System.Drawing.Color.Orange;
            this._lblPeak3.Location = new System.Drawing.Point(358, 125);
            this._lblPeak3.Name = "_lblPeak3";
            this._lblPeak3.Size = new System.Drawing.Size(99, 23);
            this._lblPeak3.TabIndex = 20;
            this._lblPeak3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _txtCalData3
            // 
            this._txtCalData3.Enabled = false;
            this._txtCalData3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalData3.ForeColor = System.Drawing.Color.SteelBlue;
            this._txtCalData3.Location = new System.Drawing.Point(528, 123);
            this._txtCalData3.Margin = new System.Windows.Forms.Padding(4);
            this._txtCalData3.Name = "_txtCalData3";
            this._txtCalData3.Size = new System.Drawing.Size(99, 23);
            this._txtCalData3.TabIndex = 2;
            this._txtCalData3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._txtCalData3.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _lblRange3
            // 
            this._lblRange3.AutoSize = true;
            this._lblRange3.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRange3.ForeColor = System.Drawing.Color.Gray;
            this._lblRange3.Location = new System.Drawing.Point(21, 125);
            this._lblRange3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblRange3.Name = "_lblRange3";
            this._lblRange3.Size = new System.Drawing.Size(187, 18);
            this._lblRange3.TabIndex = 11;
            this._lblRange3.Text = "4.4 - 6.7 kN ( 1000 - 1499 LB )";
            // 
            // _lblPeak2
            // 
            this._lblPeak2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak2.ForeColor = System.Drawing.Color.Orange;
            this._lblPeak2.Location = new System.Drawing.Point(358, 93);
            this._lblPeak2.Name = "_lblPeak2";
            this._lblPeak2.Size = new System.Drawing.Size(99, 23);
            this._lblPeak2.TabIndex = 19;
            this._lblPeak2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _txtCalData2
            // 
            this._txtCalData2.Enabled = false;
            this._txtCalData2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalData2.ForeColor = System.Drawing.Color.SteelBlue;
            this._txtCalData2.Location = new System.Drawing.Point(528, 91);
            this._txtCalData2.Margin = new System.Windows.Forms.Padding(4);
            this._txtCalData2.Name = "_txtCalData2";
            this._txtCalData2.Size = new System.Drawing.Size(99, 23);
            this._txtCalData2.TabIndex = 1;
            this._txtCalData2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._txtCalData2.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _lblRange2
            // 
            this._lblRange2.AutoSize = true;
            this._lblRange2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRange2.ForeColor = System.Drawing.Color.Gray;
            this._lblRange2.Location = new System.Drawing.Point(21, 94);
            this._lblRange2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblRange2.Name = "_lblRange2";
            this._lblRange2.Size = new System.Drawing.Size(173, 18);
            this._lblRange2.TabIndex = 10;
            this._lblRange2.Text = "2.2 - 4.4 kN ( 500 - 999 LB )";
            // 
            // _lblPeak1
            // 
            this._lblPeak1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak1.ForeColor = System.Drawing.Color.Orange;
            this._lblPeak1.Location = new System.Drawing.Point(358, 61);
            this._lblPeak1.Name = "_lblPeak1";
            this._lblPeak1.Size = new System.Drawing.Size(99, 23);
            this._lblPeak1.TabIndex = 18;
            this._lblPeak1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCfmPeak
            // 
            this._lblCfmPeak.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCfmPeak.Location = new System.Drawing.Point(329, 37);
            this._lblCfmPeak.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblCfmPeak.Name = "_lblCfmPeak";
            this._lblCfmPeak.Size = new System.Drawing.Size(155, 21);
            this._lblCfmPeak.TabIndex = 17;
            this._lblCfmPeak.Text = "CFM Peak";
            this._lblCfmPeak.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCalDevice
            // 
            this._lblCalDevice.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCalDevice.Location = new System.Drawing.Point(489, 37);
            this._lblCalDevice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblCalDevice.Name = "_lblCalDevice";
            this._lblCalDevice.Size = new System.Drawing.Size(175, 21);
            this._lblCalDevice.TabIndex = 26;
            this._lblCalDevice.Text = "Calibration Device";
            this._lblCalDevice.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblForceRange
            // 
            this._lblForceRange.AutoSize = true;
            this._lblForceRange.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblForceRange.Location = new System.Drawing.Point(21, 37);
            this._lblForceRange.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblForceRange.Name = "_lblForceRange";
            this._lblForceRange.Size = new System.Drawing.Size(80, 18);
            this._lblForceRange.TabIndex = 8;
            this._lblForceRange.Text = "Force Range";
            // 
            // _txtCalData1
            // 
            this._txtCalData1.Enabled = false;
            this._txtCalData1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalData1.ForeColor = System.Drawing.Color.SteelBlue;
            this._txtCalData1.Location = new System.Drawing.Point(528, 59);
            this._txtCalData1.Margin = new System.Windows.Forms.Padding(4);
            this._txtCalData1.Name = "_txtCalData1";
            this._txtCalData1.Size = new System.Drawing.Size(99, 23);
            this._txtCalData1.TabIndex = 0;
            this._txtCalData1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._txtCalData1.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _lblRange1
            // 
            this._lblRange1.AutoSize = true;
            this._lblRange1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblRange1.ForeColor = System.Drawing.Color.Gray;
            this._lblRange1.Location = new System.Drawing.Point(21, 62);
            this._lblRange1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblRange1.Name = "_lblRange1";
            this._lblRange1.Size = new System.Drawing.Size(165, 18);
            this._lblRange1.TabIndex = 9;
            this._lblRange1.Text = "1.3 - 2.2 kN (300 - 499 LB)";
            // 
            // _cboUnits
            // 
            this._cboUnits.Enabled = false;
            this._cboUnits.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cboUnits.FormattingEnabled = true;
            this._cboUnits.Location = new System.Drawing.Point(699, 123);
            this._cboUnits.Name = "_cboUnits";
            this._cboUnits.Size = new System.Drawing.Size(174, 24);
            this._cboUnits.TabIndex = 4;
            this._cboUnits.Visible = false;
            this._cboUnits.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownUnits);
            // 
            // _lblUnits
            // 
            this._lblUnits.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblUnits.Location = new System.Drawing.Point(696, 103);
            this._lblUnits.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblUnits.Name = "_lblUnits";
            this._lblUnits.Size = new System.Drawing.Size(179, 18);
            this._lblUnits.TabIndex = 3;
            this._lblUnits.Text = "Units";
            this._lblUnits.Visible = false;
            // 
            // _lblCfmPeakForce
            // 
            this._lblCfmPeakForce.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCfmPeakForce.Location = new System.Drawing.Point(695, 25);
            this._lblCfmPeakForce.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblCfmPeakForce.Name = "_lblCfmPeakForce";
            this._lblCfmPeakForce.Size = new System.Drawing.Size(185, 28);
            this._lblCfmPeakForce.TabIndex = 0;
            this._lblCfmPeakForce.Text = "CFM Peak Force";
            // 
            // _lblPeakActual
            // 
            this._lblPeakActual.BackColor = System.Drawing.Color.Yellow;
            this._lblPeakActual.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblPeakActual.Font = new System.Drawing.Font("Trebuchet MS", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeakActual.Location = new System.Drawing.Point(759, 53);
            this._lblPeakActual.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblPeakActual.Name = "_lblPeakActual";
            this._lblPeakActual.Size = new System.Drawing.Size(145, 47);
            this._lblPeakActual.TabIndex = 2;
            this._lblPeakActual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _cmdClose
            // 
            this._cmdClose.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cmdClose.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.Close_x32;
            this._cmdClose.Location = new System.Drawing.Point(698, 303);
            this._cmdClose.Name = "_cmdClose";
            this._cmdClose.Size = new System.Drawing.Size(206, 44);
            this._cmdClose.TabIndex = 8;
            this._cmdClose.Text = "Close";
            this._cmdClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdClose.UseVisualStyleBackColor = true;
            this._cmdClose.Click += new System.EventHandler(this.OnCalibClose);
            // 
            // _cmdReport
            // 
            this._cmdReport.Enabled = false;
            this._cmdReport.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cmdReport.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.pdf_x32;
            this._cmdReport.Location = new System.Drawing.Point(698, 203);
            this._cmdReport.Name = "_cmdReport";
            this._cmdReport.Size = new System.Drawing.Size(206, 44);
            this._cmdReport.TabIndex = 6;
            this._cmdReport.Text = "PDF Report...";
            this._cmdReport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdReport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdReport.UseVisualStyleBackColor = true;
            this._cmdReport.Click += new System.EventHandler(this.OnCreatePdfReport);
            // 
            // _cmdClear
            // 
            this._cmdClear.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cmdClear.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.refresh2_x32;
            this._cmdClear.Location = new System.Drawing.Point(698, 253);
            this._cmdClear.Name = "_cmdClear";
            this._cmdClear.Size = new System.Drawing.Size(206, 44);
            this._cmdClear.TabIndex = 7;
            this._cmdClear.Text = "Clear Data...";
            this._cmdClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdClear.UseVisualStyleBackColor = true;
            this._cmdClear.Click += new System.EventHandler(this.OnClearData);
            // 
            // _cmdCalibrate
            // 
            this._cmdCalibrate.Enabled = false;
            this._cmdCalibrate.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cmdCalibrate.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.libra_scales_x32;
            this._cmdCalibrate.Location = new System.Drawing.Point(698, 153);
            this._cmdCalibrate.Name = "_cmdCalibrate";
            this._cmdCalibrate.Size = new System.Drawing.Size(206, 44);
            this._cmdCalibrate.TabIndex = 5;
            this._cmdCalibrate.Text = "Calibrate";
            this._cmdCalibrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdCalibrate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdCalibrate.UseVisualStyleBackColor = true;
            this._cmdCalibrate.Click += new System.EventHandler(this.OnCalibrate);
            // 
            // _cmdPeakEnter
            // 
            this._cmdPeakEnter.Image = ((System.Drawing.Image)(resources.GetObject("_cmdPeakEnter.Image")));
            this._cmdPeakEnter.Location = new System.Drawing.Point(698, 53);
            this._cmdPeakEnter.Name = "_cmdPeakEnter";
            this._cmdPeakEnter.Size = new System.Drawing.Size(54, 47);
            this._cmdPeakEnter.TabIndex = 1;
            this._cmdPeakEnter.UseVisualStyleBackColor = true;
            this._cmdPeakEnter.Click += new System.EventHandler(this.OnAcceptPeakForce);
            // 
            // _lblCurSensRange
            // 
            this._lblCurSensRange.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblCurSensRange.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lblCurSensRange.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCurSensRange.Location = new System.Drawing.Point(15, 354);
            this._lblCurSensRange.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblCurSensRange.Name = "_lblCurSensRange";
            this._lblCurSensRange.Size = new System.Drawing.Size(889, 21);
            this._lblCurSensRange.TabIndex = 20;
            this._lblCurSensRange.Text = "Current Sensor Range: 11120 N (AC Tension)";
            this._lblCurSensRange.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CalibrationForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(917, 380);
            this.Controls.Add(this._lblCurSensRange);
            this.Controls.Add(this._cmdClose);
            this.Controls.Add(this._cmdReport);
            this.Controls.Add(this._cmdClear);
            this.Controls.Add(this._cmdCalibrate);
            this.Controls.Add(this._cmdPeakEnter);
            this.Controls.Add(this._lblPeakActual);
            this.Controls.Add(this._lblCfmPeakForce);
            this.Controls.Add(this._lblUnits);
            this.Controls.Add(this._cboUnits);
            this.Controls.Add(this._grpCalData);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalibrationForm";
            this.Text = "Calibration";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this._grpCalData.ResumeLayout(false);
            this._grpCalData.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}

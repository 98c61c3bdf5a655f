namespace Talrenix.Cfm.Calibration {
    partial class CalibInfoForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibInfoForm));
            this._grpCompany = new System.Windows.Forms.GroupBox();
            this._txtCompName = new System.Windows.Forms.TextBox();
            this._lblCompAddress = new System.Windows.Forms.Label();
            this._txtCompAddress = new System.Windows.Forms.TextBox();
            this._lblCompName = new System.Windows.Forms.Label();
            this._grpDevice = new System.Windows.Forms.GroupBox();
            this._txtCalDevCode = new System.Windows.Forms.TextBox();
            this._lblCalDevCode = new System.Windows.Forms.Label();
            this._txtCalDevSerNo = new System.Windows.Forms.TextBox();
            this._lblCalDevSerNo = new System.Windows.Forms.Label();
            this._txtCalDevModel = new System.Windows.Forms.TextBox();
            this._lblCalDevModel = new System.Windows.Forms.Label();
            this._txtCalDevMake = new System.Windows.Forms.TextBox();
            this._lblCalDevMake = new System.Windows.Forms.Label();
            this._lblLastCalDate = new System.Windows.Forms.Label();
            this._grpSensor = new System.Windows.Forms.GroupBox();
            this._txtSensSerNo = new System.Windows.Forms.TextBox();
            this._lblSensSerNo = new System.Windows.Forms.Label();
            this._txtSensPartNo = new System.Windows.Forms.TextBox();
            this._lblSensPartNo = new System.Windows.Forms.Label();
            this._grpCFM = new System.Windows.Forms.GroupBox();
            this._cboCfmSerNo = new System.Windows.Forms.ComboBox();
            this._txtCfmCalLimit = new System.Windows.Forms.TextBox();
            this._lblCalLimit = new System.Windows.Forms.Label();
            this._lblCfmSerNo = new System.Windows.Forms.Label();
            this._cmdCancel = new System.Windows.Forms.Button();
            this._cmdReset = new System.Windows.Forms.Button();
            this._cmdCalPress1 = new System.Windows.Forms.Button();
            this._panChan2 = new System.Windows.Forms.Panel();
            this._lblLastCalDate2 = new System.Windows.Forms.Label();
            this._lblLastCal2 = new System.Windows.Forms.Label();
            this._grpSensor2 = new System.Windows.Forms.GroupBox();
            this._txtSensSerNo2 = new System.Windows.Forms.TextBox();
            this._lblSensSerNo2 = new System.Windows.Forms.Label();
            this._txtSensPartNo2 = new System.Windows.Forms.TextBox();
            this._lblSensPartNo2 = new System.Windows.Forms.Label();
            this._cmdCalPress2 = new System.Windows.Forms.Button();
            this._lblLastCal = new System.Windows.Forms.Label();
            this._grpCompany.SuspendLayout();
            this._grpDevice.SuspendLayout();
            this._grpSensor.SuspendLayout();
            this._grpCFM.SuspendLayout();
            this._panChan2.SuspendLayout();
            this._grpSensor2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _grpCompany
            // 
            this._grpCompany.Controls.Add(this._txtCompName);
            this._grpCompany.Controls.Add(this._lblCompAddress);
            this._grpCompany.Controls.Add(this._txtCompAddress);
            this._grpCompany.Controls.Add(this._lblCompName);
            this._grpCompany.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpCompany.Location = new System.Drawing.Point(334, 292);
            this._grpCompany.Margin = new System.Windows.Forms.Padding(4);
            this._grpCompany.Name = "_grpCompany";
            this._grpCompany.Padding = new System.Windows.Forms.Padding(4);
            this._grpCompany.Size = new System.Drawing.Size(313, 158);
            this._grpCompany.TabIndex = 2;
            this._grpCompany.TabStop = false;
            this._grpCompany.Text = "Company Information";
            // 
            // _txtCompName
            // 
            this._txtCompName.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCompName.Location = new System.Drawing.Point(21, 50);
            this._txtCompName.Name = "_txtCompName";
            this._txtCompName.Size = new System.Drawing.Size(271, 26);
            this._txtCompName.TabIndex = 1;
            // 
            // _lblCompAddress
            // 
            this._lblCompAddress.AutoSize = true;
            this._lblCompAddress.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCompAddress.Location = new System.Drawing.Point(18, 76);
            this._lblCompAddress.Name = "_lblCompAddress";
            this._lblCompAddress.Size = new System.Drawing.Size(71, 23);
            this._lblCompAddress.TabIndex = 2;
            this._lblCompAddress.Text = "Address";
            // 
            // _txtCompAddress
            // 
            this._txtCompAddress.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCompAddress.Location = new System.Drawing.Point(21, 97);
            this._txtCompAddress.Multiline = true;
            this._txtCompAddress.Name = "_txtCompAddress";
            this._txtCompAddress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtCompAddress.Size = new System.Drawing.Size(271, 50);
            this._txtCompAddress.TabIndex = 3;
            // 
            // _lblCompName
            // 
            this._lblCompName.AutoSize = true;
            this._lblCompName.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCompName.Location = new System.Drawing.Point(18, 29);
            this._lblCompName.Name = "_lblCompName";
            this._lblCompName.Size = new System.Drawing.Size(53, 23);
            this._lblCompName.TabIndex = 0;
            this._lblCompName.Text = "Name";
            // 
            // _grpDevice
            // 
            this._grpDevice.Controls.Add(this._txtCalDevCode);
            this._grpDevice.Controls.Add(this._lblCalDevCode);
            this._grpDevice.Controls.Add(this._txtCalDevSerNo);
            this._grpDevice.Controls.Add(this._lblCalDevSerNo);
            this._grpDevice.Controls.Add(this._txtCalDevModel);
            this._grpDevice.Controls.Add(this._lblCalDevModel);
            this._grpDevice.Controls.Add(this._txtCalDevMake);
            this._grpDevice.Controls.Add(this._lblCalDevMake);
            this._grpDevice.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpDevice.Location = new System.Drawing.Point(13, 195);
            this._grpDevice.Margin = new System.Windows.Forms.Padding(4);
            this._grpDevice.Name = "_grpDevice";
            this._grpDevice.Padding = new System.Windows.Forms.Padding(4);
            this._grpDevice.Size = new System.Drawing.Size(312, 256);
            this._grpDevice.TabIndex = 1;
            this._grpDevice.TabStop = false;
            this._grpDevice.Text = "Calibrate Device";
            // 
            // _txtCalDevCode
            // 
            this._txtCalDevCode.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalDevCode.Location = new System.Drawing.Point(21, 221);
            this._txtCalDevCode.Name = "_txtCalDevCode";
            this._txtCalDevCode.Size = new System.Drawing.Size(271, 26);
            this._txtCalDevCode.TabIndex = 7;
            // 
            // _lblCalDevCode
            // 
            this._lblCalDevCode.AutoSize = true;
            this._lblCalDevCode.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCalDevCode.Location = new System.Drawing.Point(18, 200);
            this._lblCalDevCode.Name = "_lblCalDevCode";
            this._lblCalDevCode.Size = new System.Drawing.Size(87, 23);
            this._lblCalDevCode.TabIndex = 6;
            this._lblCalDevCode.Text = "Date Code";
            // 
            // _txtCalDevSerNo
            // 
            this._txtCalDevSerNo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalDevSerNo.Location = new System.Drawing.Point(21, 162);
            this._txtCalDevSerNo.Name = "_txtCalDevSerNo";
            this._txtCalDevSerNo.Size = new System.Drawing.Size(271, 26);
            this._txtCalDevSerNo.TabIndex = 5;
            // 
            // _lblCalDevSerNo
            // 
            this._lblCalDevSerNo.AutoSize = true;
            this._lblCalDevSerNo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCalDevSerNo.Location = new System.Drawing.Point(18, 141);
            this._lblCalDevSerNo.Name = "_lblCalDevSerNo";
            this._lblCalDevSerNo.Size = new System.Drawing.Size(117, 23);
            this._lblCalDevSerNo.TabIndex = 4;
            this._lblCalDevSerNo.Text = "Serial Number";
            // 
            // _txtCalDevModel
            // 
            this._txtCalDevModel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalDevModel.Location = new System.Drawing.Point(21, 103);
            this._txtCalDevModel.Name = "_txtCalDevModel";
            this._txtCalDevModel.Size = new System.Drawing.Size(271, 26);
            this._txtCalDevModel.TabIndex = 3;
            // 
            // _lblCalDevModel
            // 
            this._lblCalDevModel.AutoSize = true;
            this._lblCalDevModel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCalDevModel.Location = new System.Drawing.Point(18, 82);
            this._lblCalDevModel.Name = "_lblCalDevModel";
            this._lblCalDevModel.Size = new System.Drawing.Size(54, 23);
            this._lblCalDevModel.TabIndex = 2;
            this._lblCalDevModel.Text = "Model";
            // 
            // _txtCalDevMake
            // 
            this._txtCalDevMake.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCalDevMake.Location = new System.Drawing.Point(21, 44);
            this._txtCalDevMake.Name = "_txtCalDevMake";
            this._txtCalDevMake.Size = new System.Drawing.Size(271, 26);
            this._txtCalDevMake.TabIndex = 1;
            // 
            // _lblCalDevMake
            // 
            this._lblCalDevMake.AutoSize = true;
            this._lblCalDevMake.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCalDevMake.Location = new System.Drawing.Point(18, 23);
            this._lblCalDevMake.Name = "_lblCalDevMake";
            this._lblCalDevMake.Size = new System.Drawing.Size(49, 23);
            this._lblCalDevMake.TabIndex = 0;
            this._lblCalDevMake.Text = "Make";
            // 
            // _lblLastCalDate
            // 
            this._lblLastCalDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lblLastCalDate.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLastCalDate.Location = new System.Drawing.Point(661, 41);
            this._lblLastCalDate.Name = "_lblLastCalDate";
            this._lblLastCalDate.Size = new System.Drawing.Size(178, 21);
            this._lblLastCalDate.TabIndex = 8;
            this._lblLastCalDate.Text = "Not calibrated";
            this._lblLastCalDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _grpSensor
            // 
            this._grpSensor.Controls.Add(this._txtSensSerNo);
            this._grpSensor.Controls.Add(this._lblSensSerNo);
            this._grpSensor.Controls.Add(this._txtSensPartNo);
            this._grpSensor.Controls.Add(this._lblSensPartNo);
            this._grpSensor.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpSensor.Location = new System.Drawing.Point(334, 13);
            this._grpSensor.Margin = new System.Windows.Forms.Padding(4);
            this._grpSensor.Name = "_grpSensor";
            this._grpSensor.Padding = new System.Windows.Forms.Padding(4);
            this._grpSensor.Size = new System.Drawing.Size(312, 124);
            this._grpSensor.TabIndex = 3;
            this._grpSensor.TabStop = false;
            this._grpSensor.Text = "Sensor 1";
            // 
            // _txtSensSerNo
            // 
            this._txtSensSerNo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtSensSerNo.Location = new System.Drawing.Point(21, 91);
            this._txtSensSerNo.Name = "_txtSensSerNo";
            this._txtSensSerNo.Size = new System.Drawing.Size(271, 26);
            this._txtSensSerNo.TabIndex = 3;
            // 
            // _lblSensSerNo
            // 
            this._lblSensSerNo.AutoSize = true;
            this._lblSensSerNo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSensSerNo.Location = new System.Drawing.Point(18, 70);
            this._lblSensSerNo.Name = "_lblSensSerNo";
            this._lblSensSerNo.Size = new System.Drawing.Size(117, 23);
            this._lblSensSerNo.TabIndex = 2;
            this._lblSensSerNo.Text = "Serial Number";
            // 
            // _txtSensPartNo
            // 
            this._txtSensPartNo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtSensPartNo.Location = new System.Drawing.Point(21, 44);
            this._txtSensPartNo.Name = "_txtSensPartNo";
            this._txtSensPartNo.Size = new System.Drawing.Size(271, 26);
            this._txtSensPartNo.TabIndex = 1;
            // 
            // _lblSensPartNo
            // 
            this._lblSensPartNo.AutoSize = true;
            this._lblSensPartNo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSensPartNo.Location = new System.Drawing.Point(18, 23);
            this._lblSensPartNo.Name = "_lblSensPartNo";
            this._lblSensPartNo.Size = new System.Drawing.Size(105, 23);
            this._lblSensPartNo.TabIndex = 0;
            this._lblSensPartNo.Text = "Part Number";
            // 
            // _grpCFM
            // 
            this._grpCFM.Controls.Add(this._cboCfmSerNo);
            this._grpCFM.Controls.Add(this._txtCfmCalLimit);
            this._grpCFM.Controls.Add(this._lblCalLimit);
            this._grpCFM.Controls.Add(this._lblCfmSerNo);
            this._grpCFM.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpCFM.Location = new System.Drawing.Point(13, 13);
            this._grpCFM.Margin = new System.Windows.Forms.Padding(4);
            this._grpCFM.Name = "_grpCFM";
            this._grpCFM.Padding = new System.Windows.Forms.Padding(4);
            this._grpCFM.Size = new System.Drawing.Size(312, 174);
            this._grpCFM.TabIndex = 0;
            this._grpCFM.TabStop = false;
            this._grpCFM.Text = "CFM Monitor";
            // 
            // _cboCfmSerNo
            // 
            this._cboCfmSerNo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._cboCfmSerNo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this._cboCfmSerNo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cboCfmSerNo.FormattingEnabled = true;
            this._cboCfmSerNo.Location = new System.Drawing.Point(20, 50);
            this._cboCfmSerNo.Name = "_cboCfmSerNo";
            this._cboCfmSerNo.Size = new System.Drawing.Size(271, 30);
            this._cboCfmSerNo.TabIndex = 1;
            this._cboCfmSerNo.SelectedIndexChanged += new System.EventHandler(this.OnCfmSerialSelect);
            // 
            // _txtCfmCalLimit
            // 
            this._txtCfmCalLimit.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCfmCalLimit.Location = new System.Drawing.Point(20, 118);
            this._txtCfmCalLimit.Name = "_txtCfmCalLimit";
            this._txtCfmCalLimit.Size = new System.Drawing.Size(271, 26);
            this._txtCfmCalLimit.TabIndex = 3;
            // 
            // _lblCalLimit
            // 
            this._lblCalLimit.AutoSize = true;
            this._lblCalLimit.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCalLimit.Location = new System.Drawing.Point(17, 97);
            this._lblCalLimit.Name = "_lblCalLimit";
            this._lblCalLimit.Size = new System.Drawing.Size(190, 23);
            this._lblCalLimit.TabIndex = 2;
            this._lblCalLimit.Text = "Calibration Limit (+/-%)";
            // 
            // _lblCfmSerNo
            // 
            this._lblCfmSerNo.AutoSize = true;
            this._lblCfmSerNo.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCfmSerNo.Location = new System.Drawing.Point(17, 29);
            this._lblCfmSerNo.Name = "_lblCfmSerNo";
            this._lblCfmSerNo.Size = new System.Drawing.Size(153, 23);
            this._lblCfmSerNo.TabIndex = 0;
            this._lblCfmSerNo.Text = "CFM Serial Number";
            // 
            // _cmdCancel
            // 
            this._cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cmdCancel.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cmdCancel.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.Close_x32;
            this._cmdCancel.Location = new System.Drawing.Point(661, 405);
            this._cmdCancel.Name = "_cmdCancel";
            this._cmdCancel.Size = new System.Drawing.Size(178, 45);
            this._cmdCancel.TabIndex = 5;
            this._cmdCancel.Text = "Close";
            this._cmdCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdCancel.UseVisualStyleBackColor = true;
            this._cmdCancel.Click += new System.EventHandler(this.OnCalInfoClose);
            // 
            // _cmdReset
            // 
            this._cmdReset.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.refresh3_x24;
            this._cmdReset.Location = new System.Drawing.Point(661, 354);
            this._cmdReset.Name = "_cmdReset";
            this._cmdReset.Size = new System.Drawing.Size(178, 45);
            this._cmdReset.TabIndex = 6;
            this._cmdReset.Text = "Clear Information";
            this._cmdReset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdReset.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdReset.UseVisualStyleBackColor = true;
            this._cmdReset.Click += new System.EventHandler(this.OnClearInfo);
            // 
            // _cmdCalPress1
            // 
            this._cmdCalPress1.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.wrench_orange;
            this._cmdCalPress1.Location = new System.Drawing.Point(661, 65);
            this._cmdCalPress1.Name = "_cmdCalPress1";
            this._cmdCalPress1.Size = new System.Drawing.Size(178, 63);
            this._cmdCalPress1.TabIndex = 5;
            this._cmdCalPress1.Text = "Calibrate Press";
            this._cmdCalPress1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdCalPress1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdCalPress1.UseVisualStyleBackColor = true;
            this._cmdCalPress1.Click += new System.EventHandler(this.OnCalibPress1);
            // 
            // _panChan2
            // 
            this._panChan2.Controls.Add(this._lblLastCalDate2);
            this._panChan2.Controls.Add(this._lblLastCal2);
            this._panChan2.Controls.Add(this._grpSensor2);
            this._panChan2.Controls.Add(this._cmdCalPress2);
            this._panChan2.Location = new System.Drawing.Point(334, 144);
            this._panChan2.Name = "_panChan2";
            this._panChan2.Size = new System.Drawing.Size(522, 141);
            this._panChan2.TabIndex = 9;
            // 
            // _lblLastCalDate2
            // 
            this._lblLastCalDate2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lblLastCalDate2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLastCalDate2.Location = new System.Drawing.Point(330, 42);
            this._lblLastCalDate2.Name = "_lblLastCalDate2";
            this._lblLastCalDate2.Size = new System.Drawing.Size(178, 21);
            this._lblLastCalDate2.TabIndex = 3;
            this._lblLastCalDate2.Text = "Not calibrated";
            this._lblLastCalDate2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblLastCal2
            // 
            this._lblLastCal2.AutoSize = true;
            this._lblLastCal2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this._lblLastCal2.Location = new System.Drawing.Point(326, 19);
            this._lblLastCal2.Name = "_lblLastCal2";
            this._lblLastCal2.Size = new System.Drawing.Size(205, 23);
            this._lblLastCal2.TabIndex = 2;
            this._lblLastCal2.Text = "Sensor last calibrated on:";
            // 
            // _grpSensor2
            // 
            this._grpSensor2.Controls.Add(this._txtSensSerNo2);
            this._grpSensor2.Controls.Add(this._lblSensSerNo2);
            this._grpSensor2.Controls.Add(this._txtSensPartNo2);
            this._grpSensor2.Controls.Add(this._lblSensPartNo2);
            this._grpSensor2.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpSensor2.Location = new System.Drawing.Point(3, 5);
            this._grpSensor2.Margin = new System.Windows.Forms.Padding(4);
            this._grpSensor2.Name = "_grpSensor2";
            this._grpSensor2.Padding = new System.Windows.Forms.Padding(4);
            this._grpSensor2.Size = new System.Drawing.Size(312, 124);
            this._grpSensor2.TabIndex = 0;
            this._grpSensor2.TabStop = false;
            this._grpSensor2.Text = "Sensor 2";
            // 
            // _txtSensSerNo2
            // 
            this._txtSensSerNo2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtSensSerNo2.Location = new System.Drawing.Point(21, 91);
            this._txtSensSerNo2.Name = "_txtSensSerNo2";
            this._txtSensSerNo2.Size = new System.Drawing.Size(271, 26);
            this._txtSensSerNo2.TabIndex = 3;
            // 
            // _lblSensSerNo2
            // 
            this._lblSensSerNo2.AutoSize = true;
            this._lblSensSerNo2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSensSerNo2.Location = new System.Drawing.Point(18, 70);
            this._lblSensSerNo2.Name = "_lblSensSerNo2";
            this._lblSensSerNo2.Size = new System.Drawing.Size(117, 23);
            this._lblSensSerNo2.TabIndex = 2;
            this._lblSensSerNo2.Text = "Serial Number";
            // 
            // _txtSensPartNo2
            // 
            this._txtSensPartNo2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtSensPartNo2.Location = new System.Drawing.Point(21, 44);
            this._txtSensPartNo2.Name = "_txtSensPartNo2";
            this._txtSensPartNo2.Size = new System.Drawing.Size(271, 26);
            this._txtSensPartNo2.TabIndex = 1;
            // 
            // _lblSensPartNo2
            // 
            this._lblSensPartNo2.AutoSize = true;
            this._lblSensPartNo2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSensPartNo2.Location = new System.Drawing.Point(18, 23);
            this._lblSensPartNo2.Name = "_lblSensPartNo2";
            this._lblSensPartNo2.Size = new System.Drawing.Size(105, 23);
            this._lblSensPartNo2.TabIndex = 0;
            this._lblSensPartNo2.Text = "Part Number";
            // 
            // _cmdCalPress2
            // 
            this._cmdCalPress2.Image = global::Talrenix.Cfm.Calibration.Properties.Resources.wrench_orange;
            this._cmdCalPress2.Location = new System.Drawing.Point(330, 66);
            this._cmdCalPress2.Name = "_cmdCalPress2";
            this._cmdCalPress2.Size = new System.Drawing.Size(178, 63);
            this._cmdCalPress2.TabIndex = 1;
            this._cmdCalPress2.Text = "Calibrate Press #2";
            this._cmdCalPress2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdCalPress2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdCalPress2.UseVisualStyleBackColor = true;
            this._cmdCalPress2.Click += new System.EventHandler(this.OnCalibPress2);
            // 
            // _lblLastCal
            // 
            this._lblLastCal.AutoSize = true;
            this._lblLastCal.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this._lblLastCal.Location = new System.Drawing.Point(657, 13);
            this._lblLastCal.Name = "_lblLastCal";
            this._lblLastCal.Size = new System.Drawing.Size(205, 23);
            this._lblLastCal.TabIndex = 10;
            this._lblLastCal.Text = "Sensor last calibrated on:";
            // 
            // CalibInfoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._cmdCancel;
            this.ClientSize = new System.Drawing.Size(856, 492);
            this.Controls.Add(this._lblLastCal);
            this.Controls.Add(this._panChan2);
            this.Controls.Add(this._lblLastCalDate);
            this.Controls.Add(this._cmdReset);
            this.Controls.Add(this._cmdCancel);
            this.Controls.Add(this._cmdCalPress1);
            this.Controls.Add(this._grpSensor);
            this.Controls.Add(this._grpCFM);
            this.Controls.Add(this._grpDevice);
            this.Controls.Add(this._grpCompany);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalibInfoForm";
            this.Text = "4";
            this.Load += new System.EventHandler(this.CalibInfoForm_Load);
            this._grpCompany.ResumeLayout(false);
            this._grpCompany.PerformLayout();
            this._grpDevice.ResumeLayout(false);
            this._grpDevice.PerformLayout();
            this._grpSensor.ResumeLayout(false);
            this._grpSensor.PerformLayout();
            this._grpCFM.ResumeLayout(false);
            this._grpCFM.PerformLayout();
            this._panChan2.ResumeLayout(false);
            this._panChan2.PerformLayout();
            this._grpSensor2.ResumeLayout(false);
            this._grpSensor2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

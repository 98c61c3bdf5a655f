/*
 * Dialog that starts and stops a logging session on the active device's model with a chosen batch
 * size. The constructor takes the model from the active MDI child and fills the batch-size list.
 * Load then enables Start or Stop from the model's log state and preselects the size given in
 * BatchValue. Start builds a timestamped .fvdb file name in the profile folder, hands the batch
 * size and file to the model, and closes with OK. Stop resets the batch size to 0 and stops
 * logging while the dialog stays open.
 */
using System;
using System.Media;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using Talrenix.Utilities;
using Talrenix.Cfm.Library;
using System.IO;

namespace ForceView
{
    #region FormATC

    public class FormATC : Form
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private List<BatchItem> _listBatches = new List<BatchItem>();
        private BatchItem _atcBatchItem = null;
        private CfmDeviceModel _model;
        private ComboBox _cboBatchSize;
        private Label _lblBatchSize;
        private Button _cmdStart;
        private Button _cmdCancel;
        private Button _cmdStop;
        private Label _lblLogger;
        private GroupBox _grpName;

        #endregion

        #region Public Properties

        /// <summary>
        /// The caller can set this before showing the dialog to preselect a size and read it
        /// afterwards. Start copies the chosen size here and Stop writes 0.
        /// </summary>
        public int BatchValue { get; set; }

        public bool IsStarted { get; set; }

        #endregion

        public FormATC()
        {
            InitializeComponent();

            // The form must be created while the active MDI child is a DeviceForm, or this cast or
            // the property read fails.
            _model = ((DeviceForm)Program.MdiParent.ActiveMdiChild).CurrentModel;

            _listBatches.Add(new BatchItem("100", 100));
            _listBatches.Add(new BatchItem("250", 250));
            _listBatches.Add(new BatchItem("500", 500));
            _listBatches.Add(new BatchItem("1000", 1000));

            _cboBatchSize.DataSource = _listBatches;
            _cboBatchSize.DisplayMember = "BatchSize";
            // With no ValueMember, SelectedItem yields the BatchItem itself, which Start casts
            // directly. ToString also returns BatchSize, so each entry shows text such as "250".
            _cboBatchSize.ValueMember = null;

            // Runs after _model is set because the group box caption includes the model's text.
            Translate(Program.RM, ResourceManager.CultureInfo);
        }

        private void FormATC_Load(object sender, EventArgs e)
        {
            _cmdStart.Enabled = _model.State.LogState == CfmLogState.Inactive;
            _cmdStop.Enabled = !_cmdStart.Enabled;

            _cboBatchSize.Enabled = _cmdStart.Enabled;

            // A BatchValue of 0 means no size was given. A value that matches no entry also leaves
            // the current selection in place.
            if(BatchValue != 0)
            {
                foreach(BatchItem i in _listBatches)
                {
                    if(i.BatchValue == BatchValue)
                    {
                        _cboBatchSize.SelectedItem = i;
                    }
                }
            }
        }

        private void _cmdStart_Click(object sender, EventArgs e)
        {

            string path = Program.Settings.ProfileFolder;

            // With no saved profile folder the user picks one, and the choice is stored in the
            // settings. Cancelling the picker leaves path empty, and the check below then returns
            // without starting.
            if (string.IsNullOrEmpty(path))
            {
                using (FolderBrowserDialog f = new FolderBrowserDialog())
                {
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        path = f.SelectedPath;
                        Program.Settings.ProfileFolder = path;
                    }
                }
            }

            if (string.IsNullOrEmpty(path))
                return;


            StringBuilder sb = new StringBuilder();
            sb.Append("ATC_");
            sb.Append(_model.ToString());
            // The format gives the month abbreviation, two-digit day and year, then 12-hour time
            // down to seconds and the AM/PM designator.
            sb.Append(DateTime.Now.ToString("MMMddyy_hhmmsstt"));
            sb.Append(".fvdb");

            string file = sb.ToString();

            //The : is invalded as a file name
            file = file.Replace(":", ".");
            // Colons are replaced before Path.Combine, so a drive letter in the folder part is
            // left intact.
            file = Path.Combine(path, file);

            _atcBatchItem = (BatchItem)_cboBatchSize.SelectedItem;
            
            _cboBatchSize.Enabled = false;
            _cmdStart.Enabled = false;
            _cmdStop.Enabled = !_cmdStart.Enabled;
            BatchValue = _atcBatchItem.BatchValue;

            // The model receives the batch size before LogStart is called with the file.
            _model.BatchValue = _atcBatchItem.BatchValue;
            _model.LogStart(file);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void _cmdStop_Click(object sender, EventArgs e)
        {
            // Unlike Start, Stop does not close the dialog. The controls return to their idle
            // state so that a new batch can be started.
            _cboBatchSize.Enabled = true;
            _cmdStart.Enabled = true;
            _cmdStop.Enabled = !_cmdStart.Enabled;
            BatchValue = 0;
            
            _model.BatchValue = BatchValue;
            _model.LogStop(true);
        }

        private void _cmdCancel_Click(object sender, EventArgs e)
        {
            // The designer also sets this button as the form's CancelButton, so pressing Escape
            // gives the same result.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            _grpName.Text = resources.GetString("DF_Device") + ": " + _model.ToString();
            _lblBatchSize.Text = resources.GetString("ATC_BatchSize");
            _lblLogger.Text = resources.GetString("ATC_Logger");
            _cmdStart.Text = resources.GetString("ATC_Start");
            _cmdStop.Text = resources.GetString("ATC_Stop");
            _cmdCancel.Text = resources.GetString("CP_Cancel");
        }

        #region Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormATC));
            this._cboBatchSize = new System.Windows.Forms.ComboBox();
            this._lblBatchSize = new System.Windows.Forms.Label();
            this._cmdStart = new System.Windows.Forms.Button();
            this._cmdCancel = new System.Windows.Forms.Button();
            this._cmdStop = new System.Windows.Forms.Button();
            this._lblLogger = new System.Windows.Forms.Label();
            this._grpName = new System.Windows.Forms.GroupBox();
            this._grpName.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cboBatchSize
            // 
            this._cboBatchSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboBatchSize.FormattingEnabled = true;
            this._cboBatchSize.Location = new System.Drawing.Point(169, 47);
            this._cboBatchSize.Name = "_cboBatchSize";
            this._cboBatchSize.Size = new System.Drawing.Size(78, 26);
            this._cboBatchSize.TabIndex = 3;
            // 
            // _lblBatchSize
            // 
            this._lblBatchSize.AutoSize = true;
            this._lblBatchSize.Location = new System.Drawing.Point(25, 50);
            this._lblBatchSize.Name = "_lblBatchSize";
            this._lblBatchSize.Size = new System.Drawing.Size(68, 18);
            this._lblBatchSize.TabIndex = 2;
            this._lblBatchSize.Text = "Batch Size";
            // 
            // _cmdStart
            // 
            this._cmdStart.Image = global::ForceView.Properties.Resources.control_play_blue;
            this._cmdStart.Location = new System.Drawing.Point(169, 92);
            this._cmdStart.Name = "_cmdStart";
            this._cmdStart.Size = new System.Drawing.Size(78, 25);
            this._cmdStart.TabIndex = 4;
            this._cmdStart.Text = "Start";
            this._cmdStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdStart.UseVisualStyleBackColor = true;
            this._cmdStart.Click += new System.EventHandler(this._cmdStart_Click);
            // 
            // _cmdCancel
            // 
            this._cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cmdCancel.Location = new System.Drawing.Point(235, 223);
            this._cmdCancel.Name = "_cmdCancel";
            this._cmdCancel.Size = new System.Drawing.Size(75, 25);
            this._cmdCancel.TabIndex = 5;
            this._cmdCancel.Text = "Close";
            this._cmdCancel.UseVisualStyleBackColor = true;
            this._cmdCancel.Click += new System.EventHandler(this._cmdCancel_Click);
            // 
            // _cmdStop
            // 
            this._cmdStop.Image = global::ForceView.Properties.Resources.control_stop_blue;
            this._cmdStop.Location = new System.Drawing.Point(169, 123);
            this._cmdStop.Name = "_cmdStop";
            this._cmdStop.Size = new System.Drawing.Size(78, 25);
            this._cmdStop.TabIndex = 7;
            this._cmdStop.Text = "Stop";
            this._cmdStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cmdStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._cmdStop.UseVisualStyleBackColor = true;
            this._cmdStop.Click += new System.EventHandler(this._cmdStop_Click);
            // 
            // _lblLogger
            // 
            this._lblLogger.AutoSize = true;
            this._lblLogger.Location = new System.Drawing.Point(25, 95);
            this._lblLogger.Name = "_lblLogger";
            this._lblLogger.Size = new System.Drawing.Size(48, 18);
            this._lblLogger.TabIndex = 8;
            this._lblLogger.Text = "Logger";
            // 
            // _grpName
            // 
            this._grpName.Controls.Add(this._lblLogger);
            this._grpName.Controls.Add(this._cmdStop);
            this._grpName.Controls.Add(this._cmdStart);
            this._grpName.Controls.Add(this._cboBatchSize);
            this._grpName.Controls.Add(this._lblBatchSize);
            this._grpName.Location = new System.Drawing.Point(16, 23);
            this._grpName.Name = "_grpName";
            this._grpName.Size = new System.Drawing.Size(294, 160);
            this._grpName.TabIndex = 9;
            this._grpName.TabStop = false;
            this._grpName.Text = "Unit Name";
            // 
            // FormATC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cmdCancel;
            this.ClientSize = new System.Drawing.Size(335, 260);
            this.Controls.Add(this._grpName);
            this.Controls.Add(this._cmdCancel);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormATC";
            this.Text = "Automatic Tolerance Calculation";
            this.Load += new System.EventHandler(this.FormATC_Load);
            this._grpName.ResumeLayout(false);
            this._grpName.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion

    #region Utility Class

    public class BatchItem
    {
        /// <summary>
        /// These defaults are always replaced, because the constructor is the only way to build an
        /// item and it assigns both fields.
        /// </summary>
        public string BatchSize = "100";
        public int BatchValue = 100;

        public BatchItem(string size, int value)
        {
            BatchSize = size;
            BatchValue = value;
        }

        public override string ToString()
        {
            return BatchSize;
        }
    }

    #endregion
}

namespace ForceView
{
    partial class ExportCsvForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._progress = new System.Windows.Forms.ProgressBar();
            this._lblProgress = new System.Windows.Forms.Label();
            this._btnBrowseCsv = new System.Windows.Forms.Button();
            this._btnBrowseLog = new System.Windows.Forms.Button();
            this._txtCsvPath = new System.Windows.Forms.TextBox();
            this._txtLogPath = new System.Windows.Forms.TextBox();
            this._lblTargetCsv = new System.Windows.Forms.Label();
            this._lblLogFile = new System.Windows.Forms.Label();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnExport = new System.Windows.Forms.Button();
            this._groupOptions = new System.Windows.Forms.GroupBox();
            this._rdoCurveData = new System.Windows.Forms.RadioButton();
            this._rdoLogData = new System.Windows.Forms.RadioButton();
            this._chkAutoSplit = new System.Windows.Forms.CheckBox();
            this._groupOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // _progress
            // 
            this._progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._progress.Location = new System.Drawing.Point(12, 342);
            this._progress.Name = "_progress";
            this._progress.Size = new System.Drawing.Size(436, 20);
            this._progress.TabIndex = 12;
            // 
            // _lblProgress
            // 
            this._lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblProgress.AutoSize = true;
            this._lblProgress.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblProgress.Location = new System.Drawing.Point(12, 317);
            this._lblProgress.Name = "_lblProgress";
            this._lblProgress.Size = new System.Drawing.Size(75, 22);
            this._lblProgress.TabIndex = 14;
            this._lblProgress.Text = "Progress:";
            // 
            // _btnBrowseCsv
            // 
            this._btnBrowseCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnBrowseCsv.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnBrowseCsv.Image = global::ForceView.Properties.Resources.page_white_copy;
            this._btnBrowseCsv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnBrowseCsv.Location = new System.Drawing.Point(321, 108);
            this._btnBrowseCsv.Name = "_btnBrowseCsv";
            this._btnBrowseCsv.Size = new System.Drawing.Size(127, 32);
            this._btnBrowseCsv.TabIndex = 13;
            this._btnBrowseCsv.Text = "Browse ...";
            this._btnBrowseCsv.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _btnBrowseLog
            // 
            this._btnBrowseLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnBrowseLog.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnBrowseLog.Image = global::ForceView.Properties.Resources.page_white;
            this._btnBrowseLog.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnBrowseLog.Location = new System.Drawing.Point(321, 28);
            this._btnBrowseLog.Name = "_btnBrowseLog";
            this._btnBrowseLog.Size = new System.Drawing.Size(127, 32);
            this._btnBrowseLog.TabIndex = 11;
            this._btnBrowseLog.Text = "Browse ...";
            this._btnBrowseLog.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtCsvPath
            // 
            this._txtCsvPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._txtCsvPath.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtCsvPath.Location = new System.Drawing.Point(12, 114);
            this._txtCsvPath.Name = "_txtCsvPath";
            this._txtCsvPath.ReadOnly = true;
            this._txtCsvPath.Size = new System.Drawing.Size(303, 26);
            this._txtCsvPath.TabIndex = 16;
            // 
            // _txtLogPath
            // 
            this._txtLogPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._txtLogPath.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtLogPath.Location = new System.Drawing.Point(12, 34);
            this._txtLogPath.Name = "_txtLogPath";
            this._txtLogPath.ReadOnly = true;
            this._txtLogPath.Size = new System.Drawing.Size(303, 26);
            this._txtLogPath.TabIndex = 15;
            // 
            // _lblTargetCsv
            // 
            this._lblTargetCsv.AutoSize = true;
            this._lblTargetCsv.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTargetCsv.Location = new System.Drawing.Point(12, 89);
            this._lblTargetCsv.Name = "_lblTargetCsv";
            this._lblTargetCsv.Size = new System.Drawing.Size(125, 22);
            this._lblTargetCsv.TabIndex = 19;
            this._lblTargetCsv.Text = "Target CSV File:";
            // 
            // _lblLogFile
            // 
            this._lblLogFile.AutoSize = true;
            this._lblLogFile.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLogFile.Location = new System.Drawing.Point(12, 9);
            this._lblLogFile.Name = "_lblLogFile";
            this._lblLogFile.Size = new System.Drawing.Size(106, 22);
            this._lblLogFile.TabIndex = 20;
            this._lblLogFile.Text = "CFM Log File:";
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnClose.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnClose.Image = global::ForceView.Properties.Resources.cross;
            this._btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnClose.Location = new System.Drawing.Point(334, 368);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(114, 38);
            this._btnClose.TabIndex = 18;
            this._btnClose.Text = "Close";
            this._btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _btnExport
            // 
            this._btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnExport.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnExport.Image = global::ForceView.Properties.Resources.lightning;
            this._btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnExport.Location = new System.Drawing.Point(214, 368);
            this._btnExport.Name = "_btnExport";
            this._btnExport.Size = new System.Drawing.Size(114, 38);
            this._btnExport.TabIndex = 17;
            this._btnExport.Text = "Export";
            this._btnExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _groupOptions
            // 
            this._groupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._groupOptions.Controls.Add(this._rdoCurveData);
            this._groupOptions.Controls.Add(this._rdoLogData);
            this._groupOptions.Location = new System.Drawing.Point(12, 155);
            this._groupOptions.Name = "_groupOptions";
            this._groupOptions.Size = new System.Drawing.Size(436, 62);
            this._groupOptions.TabIndex = 27;
            this._groupOptions.TabStop = false;
            this._groupOptions.Text = "Export";
            // 
            // _rdoCurveData
            // 
            this._rdoCurveData.AutoSize = true;
            this._rdoCurveData.Location = new System.Drawing.Point(147, 25);
            this._rdoCurveData.Name = "_rdoCurveData";
            this._rdoCurveData.Size = new System.Drawing.Size(107, 26);
            this._rdoCurveData.TabIndex = 1;
            this._rdoCurveData.Text = "Curve Data";
            this._rdoCurveData.UseVisualStyleBackColor = true;
            // 
            // _rdoLogData
            // 
            this._rdoLogData.AutoSize = true;
            this._rdoLogData.Checked = true;
            this._rdoLogData.Location = new System.Drawing.Point(18, 25);
            this._rdoLogData.Name = "_rdoLogData";
            this._rdoLogData.Size = new System.Drawing.Size(90, 26);
            this._rdoLogData.TabIndex = 0;
            this._rdoLogData.TabStop = true;
            this._rdoLogData.Text = "Log Data";
            this._rdoLogData.UseVisualStyleBackColor = true;
            // 
            // _chkAutoSplit
            // 
            this._chkAutoSplit.AutoSize = true;
            this._chkAutoSplit.Checked = true;
            this._chkAutoSplit.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkAutoSplit.Location = new System.Drawing.Point(12, 246);
            this._chkAutoSplit.Name = "_chkAutoSplit";
            this._chkAutoSplit.Size = new System.Drawing.Size(179, 26);
            this._chkAutoSplit.TabIndex = 28;
            this._chkAutoSplit.Text = "Auto-Split Large Logs";
            this._chkAutoSplit.UseVisualStyleBackColor = true;
            // 
            // ExportCsvForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this._btnClose;
            this.ClientSize = new System.Drawing.Size(460, 418);
            this.Controls.Add(this._chkAutoSplit);
            this.Controls.Add(this._groupOptions);
            this.Controls.Add(this._progress);
            this.Controls.Add(this._lblProgress);
            this.Controls.Add(this._btnBrowseCsv);
            this.Controls.Add(this._btnBrowseLog);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._btnExport);
            this.Controls.Add(this._txtCsvPath);
            this.Controls.Add(this._txtLogPath);
            this.Controls.Add(this._lblTargetCsv);
            this.Controls.Add(this._lblLogFile);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ExportCsvForm";
            this.Text = "Log CSV Exporter";
            this._groupOptions.ResumeLayout(false);
            this._groupOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar _progress;
        private System.Windows.Forms.Label _lblProgress;
        private System.Windows.Forms.Button _btnBrowseCsv;
        private System.Windows.Forms.Button _btnBrowseLog;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.Button _btnExport;
        private System.Windows.Forms.TextBox _txtCsvPath;
        private System.Windows.Forms.TextBox _txtLogPath;
        private System.Windows.Forms.Label _lblTargetCsv;
        private System.Windows.Forms.Label _lblLogFile;
        private System.Windows.Forms.GroupBox _groupOptions;
        private System.Windows.Forms.RadioButton _rdoLogData;
        private System.Windows.Forms.RadioButton _rdoCurveData;
        private System.Windows.Forms.CheckBox _chkAutoSplit;

    }
}

/*
 * Shows a small dialog that asks for a date typed as text and an hour chosen in an up-down picker,
 * then returns both as strings. The constructor fills the date box with the text of the incoming
 * date before its first space, and fills the picker with the given hour when that parses. Labels
 * and the title come from resource strings. OK is enabled only while the date box holds text, and
 * pressing Return in the box clicks it. OnOK checks the date with English culture and either
 * closes with OK or keeps the dialog open.
 */
namespace ForceView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Talrenix.Cfm.Library;

    public class LogGotoForm : Form
    {
        private IContainer components;

        private Button _btnOK;

        private Label _lblDate;

        private Label _lblHour;

        private TextBox _txtDate;

        private DateTimePicker _dtTimeSelect;

        private Label _lblFormat;

        public string DateSelected { get; set; }

        public string TimeSelected { get; set; }

        public LogGotoForm(string stringDate, string lastHour)
        {
            this.InitializeComponent();
            var _btnCancel = new Button();
            _btnCancel.Click += new EventHandler((object sender, EventArgs args) => { this.Close(); });
            base.CancelButton = _btnCancel;
            // Sets midnight first, so a missing or unparseable lastHour shows 12 AM rather than
            // the value set in InitializeComponent.
            this._dtTimeSelect.Value = new DateTime(2000, 1, 1, 0, 0, 0);
            // For example, "3/14/2019 10:00:00 AM" gives "3/14/2019"; a string with no space is
            // kept whole.
            int spaceIndex = stringDate.IndexOf(' ');
            string datePart = (spaceIndex > -1) ? stringDate.Substring(0, spaceIndex) : stringDate;
            this._txtDate.Text = datePart;
            if (!string.IsNullOrWhiteSpace(lastHour))
            {
                DateTime hour;
                if (DateTime.TryParse(lastHour, out hour))
                    this._dtTimeSelect.Value = hour;
            }
            this.Text = Program.RM.GetString("log_SelectDate");
            this._lblDate.Text = Program.RM.GetString("log_SelectDate");
            this._lblHour.Text = Program.RM.GetString("log_SelectHour");
            this._lblFormat.Text = string.Format("{0}: MM/D/YYYY", Program.RM.GetString("log_Format"), datePart);
            this._btnOK.Text = Program.RM.GetString("RD_OK");
        }

        private void OnOK(object sender, EventArgs e)
        {
            // This runs before the date check, so TimeSelected is updated even when the date is
            // rejected; 2 PM gives "2:00:00 PM".
            this.TimeSelected = this._dtTimeSelect.Value.ToString("h:mm:ss tt");
            DateTime parsedDate;
            if (DateTime.TryParse(_txtDate.Text, new CultureInfo("en"), DateTimeStyles.None, out parsedDate))
            {
                // Keeps the text as the user typed it; parsedDate only serves as the check.
                DateSelected = _txtDate.Text;
            }
            else
            {
                CfmMessages.InvalidFormat();
                _txtDate.Focus();
                // DialogResult None keeps the modal dialog open so the user can correct the date.
                DialogResult = DialogResult.None;
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // An empty box disables OK, so a blank date cannot be submitted.
            if (textBox != null)
                this._btnOK.Enabled = (textBox.Text.Length > 0);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
                this._btnOK.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// OK starts disabled and becomes enabled through OnTextChanged, including when the
        /// constructor fills the date box.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnOK = new System.Windows.Forms.Button();
            this._lblDate = new System.Windows.Forms.Label();
            this._lblHour = new System.Windows.Forms.Label();
            this._txtDate = new System.Windows.Forms.TextBox();
            this._dtTimeSelect = new System.Windows.Forms.DateTimePicker();
            this._lblFormat = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _btnOk
            // 
            this._btnOK.Enabled = false;
            this._btnOK.Image = global::ForceView.Properties.Resources.arrow_right;
            this._btnOK.Location = new System.Drawing.Point(116, 98);
            this._btnOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(87, 32);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "OK";
            this._btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(OnOK);
            // 
            // _lblDate
            // 
            this._lblDate.AutoSize = true;
            this._lblDate.Location = new System.Drawing.Point(12, 9);
            this._lblDate.Name = "_lblDate";
            this._lblDate.Size = new System.Drawing.Size(74, 18);
            this._lblDate.TabIndex = 0;
            this._lblDate.Text = "Select Date";
            // 
            // _lblHour
            // 
            this._lblHour.AutoSize = true;
            this._lblHour.Location = new System.Drawing.Point(12, 82);
            this._lblHour.Name = "_lblHour";
            this._lblHour.Size = new System.Drawing.Size(75, 18);
            this._lblHour.TabIndex = 3;
            this._lblHour.Text = "Select Hour";
            // 
            // _txtDate
            // 
            this._txtDate.Location = new System.Drawing.Point(15, 46);
            this._txtDate.Name = "_txtDate";
            this._txtDate.Size = new System.Drawing.Size(184, 23);
            this._txtDate.TabIndex = 2;
            this._txtDate.TextChanged += new System.EventHandler(OnTextChanged);
            this._txtDate.KeyDown += new System.Windows.Forms.KeyEventHandler(OnKeyDown);
            // 
            // _dtTimeSelect
            // 
            this._dtTimeSelect.CustomFormat = "h tt";
            this._dtTimeSelect.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._dtTimeSelect.Location = new System.Drawing.Point(15, 103);
            this._dtTimeSelect.Name = "_dtTimeSelect";
            this._dtTimeSelect.ShowUpDown = true;
            this._dtTimeSelect.Size = new System.Drawing.Size(70, 23);
            this._dtTimeSelect.TabIndex = 4;
            this._dtTimeSelect.Value = new System.DateTime(2018, 1, 8, 0, 41, 0, 0);
            // 
            // _lblFormat
            // 
            this._lblFormat.AutoSize = true;
            this._lblFormat.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblFormat.Location = new System.Drawing.Point(12, 27);
            this._lblFormat.Name = "_lblFormat";
            this._lblFormat.Size = new System.Drawing.Size(67, 16);
            this._lblFormat.TabIndex = 1;
            this._lblFormat.Text = "Format like";
            // 
            // LogGotoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(219, 159);
            this.Controls.Add(this._lblFormat);
            this.Controls.Add(this._dtTimeSelect);
            this.Controls.Add(this._txtDate);
            this.Controls.Add(this._lblHour);
            this.Controls.Add(this._lblDate);
            this.Controls.Add(this._btnOK);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "LogGotoForm";
            this.Text = "Goto";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

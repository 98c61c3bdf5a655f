/*
 * Shows a debug view of a CfmDeviceModel's memory. Each non-null IResponse held in a CfmMemory
 * field, and in each ChannelMemory property of every channel, becomes its own tab of parameter and
 * value pairs taken from Reflector.Extract. Reflect walks these members on a thread pool thread,
 * creating each tab on the UI thread with Invoke and filling its list later with BeginInvoke.
 * Refresh reruns Reflect on the last model, Close disposes the control, and Export writes the
 * selected tab's rows to a CSV file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Controls {
	public class DebugControl : System.Windows.Forms.UserControl	{
		/// <summary>
		/// Member lists are read once per type and shared by all instances; Reflect visits them in
		/// this order, model fields before channel properties.
		/// </summary>
		static readonly FieldInfo   [] ModelMemoryFields      = typeof(CfmMemory	).GetFields		();
		static readonly PropertyInfo[] ChannelMemoryProperties= typeof(ChannelMemory).GetProperties	();
		private CfmDeviceModel _model;
		private System.Windows.Forms.TabControl _tabControl;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button _btnClose;
		private System.Windows.Forms.Button _btnRefresh;
        private Button _btnExport;

		public DebugControl() {
			InitializeComponent();

			// Close stays disabled until the first Reflect has finished walking the model.
			_btnClose.Enabled	= false;
			_btnClose.Click		+= (a,b)=> { Dispose(); };
			_btnRefresh.Click	+= (a,b)=> { if(_model != null) Reflect(_model); };
		}
		public void Reflect(CfmDeviceModel model) {			
			_model = model;
			// Refresh stays off until the worker finishes, so the button cannot start a second
			// walk midway; both buttons are re-enabled through BeginInvoke on the UI thread.
			_btnRefresh.Enabled = false;
			_tabControl.TabPages.Clear();
			ThreadPool.QueueUserWorkItem((o)=>{
				foreach(FieldInfo fi in ModelMemoryFields)  {
					IResponse r = fi.GetValue(model.Memory) as IResponse;
					AddResponse(r, "");
				}
				foreach(CfmChannel ch in model.Channels) {
					foreach(PropertyInfo pi in ChannelMemoryProperties)  {
						IResponse r = pi.GetValue(ch.Memory, null) as IResponse;
						// Channel tabs are titled with the response's Command plus the channel
						// number; on channel 2 the suffix is ":2". Model tabs get no suffix.
						AddResponse(r, ":" + ch.Number);
					}
				}
				BeginInvoke((ThreadStart)delegate() {
					_btnClose.Enabled	= true;
					_btnRefresh.Enabled = true;
				});
			});
		}
		private void AddResponse(IResponse r, string txtSuffix) {
			if(r != null) {
				ListView lv = null;
				// Invoke blocks until the UI thread has built the tab and list view, so lv is
				// assigned before ReflectProtocol uses it on this worker thread.
				Invoke((ThreadStart)delegate() {
					TabPage tp = new TabPage();
					lv = GetListView();
					lv.Dock		= DockStyle.Fill;
					tp.Text		= r.Command +txtSuffix;
					tp.Controls.Add(lv);
					tp.Parent	= _tabControl;
				});
				ReflectProtocol(lv, r);
			}
		}

		private ListView GetListView() {
			return new ListView {
				Font		= new Font("Tahoma", 7.0f, FontStyle.Regular),
				View		= View.Details,
				Size		= new Size(_tabControl.Width, _tabControl.Height-20),
				Columns		= {
					{ "Parameter",	100,	HorizontalAlignment.Left },
					{ "Value",		120,	HorizontalAlignment.Left }
				}
			};
		}

		private static void ReflectProtocol(ListView lv, IResponse iresponse) {
			Dictionary<string,string> reflection;
			try {
				// Extract runs on the worker thread. Any exception is swallowed and leaves that
				// tab's list empty.
				reflection = Reflector.Extract(iresponse, false);
				lv.BeginInvoke((ThreadStart)delegate() {
					lv.BeginUpdate();
					foreach(KeyValuePair<string,string> pair in reflection) {
						lv.Items.Add(new ListViewItem(new string[] { pair.Key, pair.Value }));
					}
					lv.EndUpdate();
				});
			} catch  {}
		}

        private void OnExport(object sender, EventArgs e) {
            using (SaveFileDialog sfd = new SaveFileDialog()) {
                sfd.Filter = "Comma Seperated Value|*.csv";
                if (_tabControl.SelectedIndex >= 0 && sfd.ShowDialog() == DialogResult.OK) {
                    // Controls[0] is the list view that AddResponse placed on each tab.
                    ListView active = _tabControl.TabPages[_tabControl.SelectedIndex].Controls[0] as ListView;
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(sfd.FileName);
                    foreach (ListViewItem lvi in active.Items) {
                        // Each row becomes one line, with its sub-item texts separated by commas.
                        for (int i = 0; i < lvi.SubItems.Count; i++) {
                            ListViewItem.ListViewSubItem lvs = lvi.SubItems[i];
                            sw.Write(lvs.Text);
                            if (i < lvi.SubItems.Count - 1)
                                sw.Write(",");
                        }
                        sw.WriteLine();
                    }
                    sw.Close();
                }
            }
            MessageBox.Show("No cows were harmed in the export process.");
        }

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this._tabControl = new System.Windows.Forms.TabControl();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnRefresh = new System.Windows.Forms.Button();
            this._btnExport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _tabControl
            // 
            this._tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._tabControl.Dock = System.Windows.Forms.DockStyle.None;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(240, 250);
            this._tabControl.TabIndex = 1;
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.Font = new System.Drawing.Font("Tahoma", 8F);
            this._btnClose.Location = new System.Drawing.Point(168, 252);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(72, 20);
            this._btnClose.TabIndex = 2;
            this._btnClose.Text = "Close";
            // 
            // _btnRefresh
            // 
            this._btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnRefresh.Font = new System.Drawing.Font("Tahoma", 8F);
            this._btnRefresh.Location = new System.Drawing.Point(90, 252);
            this._btnRefresh.Name = "_btnRefresh";
            this._btnRefresh.Size = new System.Drawing.Size(72, 20);
            this._btnRefresh.TabIndex = 3;
            this._btnRefresh.Text = "Refresh";
            // 
            // _btnExport
            // 
            this._btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnExport.Font = new System.Drawing.Font("Tahoma", 8F);
            this._btnExport.Location = new System.Drawing.Point(12, 252);
            this._btnExport.Name = "_btnExport";
            this._btnExport.Size = new System.Drawing.Size(72, 20);
            this._btnExport.TabIndex = 4;
            this._btnExport.Text = "Export ...";
            this._btnExport.Click += new System.EventHandler(this.OnExport);
            // 
            // DebugControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._btnExport);
            this.Controls.Add(this._btnRefresh);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._tabControl);
            this.Name = "DebugControl";
            this.Size = new System.Drawing.Size(240, 275);
            this.ResumeLayout(false);

        }
		#endregion
	}
}

using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Controls
{
	/// <summary>
	/// Base class to display I/O results for connected device.
	/// </summary>
	public class BaseHardwareControl : Control, ITranslatable
	{
		#region Constants

		/// <summary>Amount of time between polling requests</summary>
		public const int PollInterval = 200; // milliseconds

		#endregion

		#region Member data

		/// <summary>Cfm model</summary>
		private readonly CfmDeviceModel _model;

		/// <summary>Pre-made instruction send periodically when polling</summary>
		private Instruction _pollInstruction;
		private Label _lblSensors;
		private Label _lblOutputs;
		private Label _lblInputs;

		/// <summary>Indication that the next processed I/O status response should be skipped, because
		/// we've already sent another polling command.</summary>
		private bool _skip;

		#endregion

		#region Initialization

		/// <summary>
		/// Create the control for the given device model.
		/// </summary>
		/// <param name="model">device model</param>
		public BaseHardwareControl(CfmDeviceModel model)
		{
			_model = model;

			for (var i = 1; i <= _sensors.Length; ++i)
			{
				// Lights are numbered from 1 for display but stored from index 0. All start hidden
				// until a status response reports how many exist.
				_sensors[i-1] = new Light(i) { Visible = false };
			}
			for (var i = 1; i <= _inputs.Length; ++i)
			{
				_inputs[i - 1] = new Light(i) { Visible = false };
			}
			for (var i = 1; i <= _outputs.Length; ++i)
			{
				_outputs[i - 1] = new Light(i) { Visible = false };
			}
			for (var i = 0; i < _lblGain.Length; ++i)
			{
				_lblGain[i] = new Label { Font = new Font("Tahoma", 8f, FontStyle.Regular), AutoSize = true, Visible = false };
			}

			// Must run after the arrays are filled, because it positions and adds the already
			// created lights and gain labels.
			InitializeComponent();

			// Create temporary "action" indicator
			_flash.Location = new Point(160, 8);
			_flash.Size = new Size(10, 10);
			_flash.Parent = this;
			_flash.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_flash.BackColor = _colorOff;

			HandleDestroyed += (a,b) => StopPolling();

			// Curves already read into the model are replayed once the handle exists, because
			// BeginInvoke in OnObjectParsed cannot run before then.
			HandleCreated += (a,b) =>
				{
					foreach(var ch in _model.Channels)
					{
						var rcr = ch.Memory.RunCurve;
						if (rcr == null) continue;

						OnObjectParsed(null, rcr);
					}
				};
		}

		private static Color _colorOn = Color.Green;
		private static Color _colorOff = Color.Gray;

		private Control _flash = new Control();

		#endregion

		#region Methods

		/// <summary>
		/// Implement ITranslatable interface
		/// </summary>
		/// <param name="resources">resource manager</param>
		/// <param name="culture">new culture</param>
		public void Translate(ResourceManager resources, CultureInfo culture)
		{
			_lblInputs.Text = resources.GetString("HC_Inputs", culture);
			// Only the inputs label receives the culture argument. The other two use the resource
			// manager's current UI culture.
			_lblOutputs.Text = resources.GetString("HC_Outputs");
			_lblSensors.Text = resources.GetString("HC_Sensors");
		}

		/// <summary>
		/// Create and lay out the labels and lights.
		/// </summary>
		protected virtual void InitializeComponent()
		{
			_lblSensors = new Label();
			_lblOutputs = new Label();
			_lblInputs = new Label();
			SuspendLayout();
			// 
			// _lblSensors
			// 
			_lblSensors.Font = new Font("Tahoma", 8f, FontStyle.Regular);
			_lblSensors.Location = new Point(3, 4);
			_lblSensors.Name = "_lblSensors";
			_lblSensors.Size = new Size(100, 20);
			_lblSensors.Text = "Sensors:";
			// 
			// _lblOutputs
			// 
			_lblOutputs.Font = new Font("Tahoma", 8f, FontStyle.Regular);
			_lblOutputs.Location = new Point(3, 54);
			_lblOutputs.Name = "_lblOutputs";
			_lblOutputs.Size = new Size(100, 20);
			_lblOutputs.Text = "Outputs:";
			// 
			// _lblInputs
			// 
			_lblInputs.Font = new Font("Tahoma", 8f, FontStyle.Regular);
			_lblInputs.Location = new Point(3, 107);
			_lblInputs.Name = "_lblInputs";
			_lblInputs.Size = new Size(100, 20);
			_lblInputs.Text = "Inputs:";
			// 
			// _lblGain 1;2;3;
			// 
			_lblGain[0].Location = new Point(3, 170);
			_lblGain[1].Location = new Point(3, 190);
			_lblGain[2].Location = new Point(3, 210);
			// 
			// _inputs
			// 
			_inputs[0].Location = new Point(11, 127);
			_inputs[0].Name = "_inputs[0]";
			_inputs[0].Size = new Size(25, 25);
			_inputs[1].Location = new Point(38, 127);
			_inputs[1].Name = "_inputs[1]";
			_inputs[1].Size = new Size(25, 25);
			_inputs[2].Location = new Point(65, 127);
			_inputs[2].Name = "_inputs[2]";
			_inputs[2].Size = new Size(25, 25);
			_inputs[3].Location = new Point(92, 127);
			_inputs[3].Name = "_inputs[3]";
			_inputs[3].Size = new Size(25, 25);
			_inputs[4].Location = new Point(119, 127);
			_inputs[4].Name = "_inputs[4]";
			_inputs[4].Size = new Size(25, 25);
			_inputs[5].Location = new Point(146, 127);
			_inputs[5].Name = "_inputs[5]";
			_inputs[5].Size = new Size(25, 25);
			// 
			// _outputs
			// 
			_outputs[0].Location = new Point(11, 74);
			_outputs[0].Name = "_outputs[0]";
			_outputs[0].Size = new Size(25, 25);
			_outputs[1].Location = new Point(38, 74);
			_outputs[1].Name = "_outputs[1]";
			_outputs[1].Size = new Size(25, 25);
			_outputs[2].Location = new Point(65, 74);
			_outputs[2].Name = "_outputs[2]";
			_outputs[2].Size = new Size(25, 25);
			_outputs[3].Location = new Point(92, 74);
			_outputs[3].Name = "_outputs[3]";
			_outputs[3].Size = new Size(25, 25);
			_outputs[4].Location = new Point(119, 74);
			_outputs[4].Name = "_outputs[4]";
			_outputs[4].Size = new Size(25, 25);
			_outputs[5].Location = new Point(146, 74);
			_outputs[5].Name = "_outputs[5]";
			_outputs[5].Size = new Size(25, 25);
			// 
			// _sensors
			// 
			_sensors[0].Location = new Point(11, 22);
			_sensors[0].Name = "_sensors[0]";
			_sensors[0].Size = new Size(25, 25);
			_sensors[1].Location = new Point(38, 22);
			_sensors[1].Name = "_sensors[1]";
			_sensors[1].Size = new Size(25, 25);
			_sensors[2].Location = new Point(65, 22);
			_sensors[2].Name = "_sensors[2]";
			_sensors[2].Size = new Size(25, 25);
			// 
			// HardwareUC
			// 
			Controls.Add(_sensors[2]);
			Controls.Add(_inputs[5]);
			Controls.Add(_inputs[4]);
			Controls.Add(_outputs[5]);
			Controls.Add(_outputs[4]);
			Controls.Add(_inputs[3]);
			Controls.Add(_inputs[2]);
			Controls.Add(_outputs[3]);
			Controls.Add(_outputs[2]);
			Controls.Add(_inputs[1]);
			Controls.Add(_inputs[0]);
			Controls.Add(_outputs[1]);
			Controls.Add(_outputs[0]);
			Controls.Add(_sensors[1]);
			Controls.Add(_sensors[0]);
			Controls.Add(_lblInputs);
			Controls.Add(_lblOutputs);
			Controls.Add(_lblSensors);
			Controls.Add(_lblGain[0]);
			Controls.Add(_lblGain[1]);
			Controls.Add(_lblGain[2]);
			Name = "HardwareUC";
			Size = new Size(190, 250);
			ResumeLayout(false);

		}

		/// <summary>
		/// Stop polling and dispose of the control
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Stops the poll thread before the control goes away so it does not keep sending
			// requests for a disposed panel.
			StopPolling();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Halt the polling thread for this device.
		/// </summary>
		public void StopPolling()
		{
			// Clearing the flag is what ends the poll loop. Polling lives on the shared model, so
			// this also stops a loop started by another control on the same model.
			_model.Polling = false;

			if (_model.Connection != null)
			{
				_model.Connection.ObjectParsed -= OnObjectParsed;
			}
		}

		/// <summary>
		/// Begin polling the device, requesting an updated I/O status at regular intervals.
		/// </summary>
		public void StartPolling()
		{
			// Guards against starting a second poll thread and subscribing the handler twice while
			// one is already running.
			if (!_model.Connected || _model.Polling) return;

			// Start the polling thread which asks for I/O status at a given interval
			_model.Polling = true;
			_model.Connection.ObjectParsed += OnObjectParsed;

			// Generate the instruction only once, then send the pre-made Command each time.
			_pollInstruction = InstructionGenerator.ReadIOStatus(_model.ProtocolStyle);

			ThreadStart td = IOPoller;
			var pollThread = new Thread(td) {Name = "BaseHardwareControl.IOPoller"};

			pollThread.Start();
		}

		/// <summary>
		/// Process incoming responses from the device.
		/// </summary>
		/// <param name="sender">source of event</param>
		/// <param name="obj">incoming object</param>
		private void OnObjectParsed(object sender, object obj)
		{
			var io = obj as IoStatusResponse;
			if (io != null)
			{
				try
				{
					// Responses arrive on the connection's thread, so the update is marshalled to
					// the UI thread. BeginInvoke needs a created handle, which is why the
					// subscription is removed when the handle is destroyed.
					BeginInvoke((ThreadStart) (() =>
						{
							UpdateHardware(io.MaximumSensor, io.MaximumInput, io.MaximumOutput);
							UpdateInputs(io.InputStatus);
							UpdateOutputs(io.OutputStatus);
							UpdateSensors(io.SensorStatus);

							// Toggles on each processed status response, so the marker blinks once
							// per reply rather than per request.
							_flash.BackColor = _flash.BackColor == _colorOff ? _colorOn : _colorOff;

							// keep polling
							_skip = false;
						}));
				}
				catch (Exception)
				{
					throw;
				}
			}

			var curv = obj as ICurveResponse;
			if (curv != null)
			{
				BeginInvoke((ThreadStart)(() =>
					{
						int chan = curv.Channel;

						// Channel is 1-based and indexes a three-element array, so only channels 1
						// to 3 have a gain label.
						_lblGain[chan-1].Visible = true;
						// The gain is shown one higher than the device reports it, so a reported 0
						// reads as 1.
						_lblGain[chan-1].Text = String.Format("{0} ({1}): {2}", CfmOps.RM.GetString("HC_ChannelGain"), chan, (curv.ChannelGain + 1));
					}));
			}
		}

		/// <summary>
		/// Polling method that sends a status request at regular intervals.
		/// </summary>
		private void IOPoller()
		{
			// The thread ends at its next check after StopPolling clears the flag, so one more
			// request may still be sent after stopping.
			while (_model.Polling)
			{
				if (!_skip && _model.Connected)
				{
					// Send a pre-made command
					_model.Connection.SendPacket(_pollInstruction.Command);
				}

				// Sleeping between requests keeps the request rate at about five per second with
				// the 200 ms interval.
				Thread.Sleep(PollInterval);
			}
		}

		/// <summary>
		/// Hides unnumbered sensors, inputs, outputs
		/// </summary>
		/// <param name="maxSensors"></param>
		/// <param name="maxInputs"></param>
		/// <param name="maxOutputs"></param>
		private void UpdateHardware(int maxSensors, int maxInputs, int maxOutputs)
		{
			for (var i = 1; i <= _sensors.Length; ++i)
			{
				// A device reporting fewer channels than there are lights hides the extra ones. A
				// maximum of zero hides the whole row.
				_sensors[i-1].Visible = i <= maxSensors;
			}
			for (var i = 1; i <= _inputs.Length; ++i)
			{
				_inputs[i-1].Visible = i <= maxInputs;
			}
			for (var i = 1; i <= _outputs.Length; ++i)
			{
				_outputs[i-1].Visible = i <= maxOutputs;
			}
		}

		/// <summary>
		/// Update the color of the sensor input lights
		/// Red = Sensor is tripped
		/// Light Green = Actual voltage
		/// </summary>
		/// <param name="value">bit field of sensor inputs</param>
		private void UpdateSensors(int value)
		{
			UpdateLights(_sensors, value, Color.SpringGreen, Color.Red);
		}

		/// <summary>Update the inputs control</summary>
		/// <param name="value">bit field of inputs</param>
		private void UpdateInputs(int value)
		{
			UpdateLights(_inputs, value, Color.SpringGreen, Color.Gray);
		}

		/// <summary>Update the outputs control</summary>
		/// <param name="value">bit field of outputs</param>
		private void UpdateOutputs(int value)
		{
			UpdateLights(_outputs, value, Color.SpringGreen, Color.Gray);
		}

		/// <summary>Update a set of lights given a bit field</summary>
		/// <param name="lights">array of lights</param>
		/// <param name="value">bit field of light on/off</param>
		/// <param name="good">on color</param>
		/// <param name="bad">off color</param>
		private static void UpdateLights(Light[] lights, int value, Color good, Color bad)
		{
			// Set each bit in the "value" field to the respective light
			// If the bit is flipped, use the good color. Otherwise use the bad color.
			for (var i = 0; i < lights.Length; ++i)
			{
				// Bit i of value drives light i, so bit 0 is light "1". Example: value 5 (binary
				// 101) turns lights 1 and 3 the good colour and light 2 the bad colour. Bits
				// beyond the array length are ignored.
				lights[i].BackColor = ((((1 << i) & value)) > 0) ? good : bad;
			}
		}

		#endregion

		#region Member Controls

		private readonly Label[] _lblGain = new Label[3]; 
		private readonly Light[] _sensors = new Light[3];
		private readonly Light[] _inputs = new Light[6];
		private readonly Light[] _outputs = new Light[6];

		#endregion

		/// <summary>
		/// Represents a nice Light
		/// </summary>
		class Light : Control
		{
			private readonly int _number;
			private readonly Font _font = new Font("Verdana", 8, FontStyle.Regular);
			private readonly StringFormat _sf = new StringFormat();

			/// <summary>ctor</summary>
			public Light(int number)
			{
				_number = number;
				_sf.Alignment = StringAlignment.Center;
				_sf.LineAlignment = StringAlignment.Center;
				Paint += OnPaint;
			}

			/// <summary>Do nothing</summary>
			protected override void OnPaintBackground(PaintEventArgs e)
			{
			}

			/// <summary>Paint the control</summary>
			private void OnPaint(object o, PaintEventArgs e)
			{
				// The background paint is suppressed, so the corners outside the ellipse are
				// cleared here to the parent's colour.
				e.Graphics.Clear(Parent.BackColor);

				using (var bh = new SolidBrush(BackColor))
				{
					e.Graphics.FillEllipse(bh, ClientRectangle);
				}
				using (var tb = new SolidBrush(Color.White))
				{
					e.Graphics.DrawString(_number.ToString(), _font, tb,
						new RectangleF(0, 0, Width, Height), _sf);
				}
			}
		}
	}
}

/*
 * Shows a borderless splash window that a click cannot activate, adds a progress dot on each
 * Append call, and fades itself out on a timer. Append and the timer tick both run their work on
 * the UI thread through Invoke, do nothing before the window handle exists, and ignore any
 * exception.
 */
using System;





using System.Linq;


using System.Windows.Forms;

using Talrenix.Cfm.Library;



namespace ForceView

{
	public partial class SplashForm : Form

	{

		#region Simple

		public SplashForm()

		{

			InitializeComponent();



			// The timer stays off until StartTimerToDestruction; after that, each 50 ms tick
			// lowers the opacity by 0.10.
			_timer.Enabled = false;

			_timer.Interval = 50;

			_timer.Tick += new EventHandler(OnTimerTick);

		}

		#endregion



		#region Overrides

		const int WM_MOUSEACTIVATE = 0x0021;

		const int MA_NOACTIVATE = 0x0003;



		// This overridden method intercepts the Windows WM_MOUSEACTIVATE call

		// and returns a code to prohibit the window from being activated.

		protected override void WndProc(ref Message m)

		{

			if (m.Msg == WM_MOUSEACTIVATE)

			{

				// Returning MA_NOACTIVATE before base.WndProc runs keeps a click from activating
				// the splash and taking focus.
				m.Result = (IntPtr)MA_NOACTIVATE;

				return;

			}



			base.WndProc(ref m);

		}

		#endregion



		#region Methods

		public void Append()

		{

			// Invoke needs a window handle, so a call made before the handle exists is dropped.
			if (!IsHandleCreated)

			{

				return;

			}



			try

			{	

				Invoke((MethodInvoker)delegate

				{

					_lblLoading.Text += " .";

					_lblLoading.Refresh();

				});

			}

			catch{}

		}



		private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();



		public void StartTimerToDestruction()

		{

			_timer.Start();

		}



		private void OnTimerTick(object sender, EventArgs e)

		{

			if (!IsHandleCreated)

			{

				return;

			}



			try

			{			

				Invoke((MethodInvoker)delegate

				{

					Opacity -= 0.10;



					if (Opacity == 0.0)

					{

						_timer.Dispose();

						Dispose();

					}

				});

			}

			catch

			{ }

		}
		#endregion
	}
}

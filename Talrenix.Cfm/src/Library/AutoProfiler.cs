using System.IO;
using System.Collections.Generic;

using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Protocol;


namespace Talrenix.Cfm.Library
{
	/// <summary>
	/// Handles automatic loading of profiles to devices.
	/// </summary>
	public static class AutoProfiler
	{
		/// <summary>
		/// Errors that can occur while loadig a profile.
		/// </summary>
		[System.Flags]
		public enum LoadProfileError
		{
			/// <summary>
			/// No error.
			/// </summary>
			None = 0,
			/// <summary>
			/// Device id was invalid.
			/// </summary>
			InvalidId = 0x01,
			/// <summary>
			/// Channel number was invalid.
			/// </summary>
			InvalidChannel = 0x02,
			/// <summary>
			/// A profile was created in place of an existing profile, but no existing permission.
			/// </summary>
			AccessDenied = 0x04,
			/// <summary>
			/// An error in communicating the data to the device.
			/// </summary>
			DeviceCommError = 0x08,
			/// <summary>
			/// The profile didn't exist, so one was created on the current device.
			/// </summary>
			AutoCreateDefaults = 0x10,
			/// <summary>
			/// Error in loading the profile from disk.
			/// </summary>
			InvalidProfile = 0x20
		}

		private static bool _isloading;
		/// <summary>
		/// Indicates whether there is a thread currently loading a profile.
		/// </summary>
		public static bool IsLoading
		{
			get { return _isloading; }
		}

		private static List<CfmDeviceModel> _models = new List<CfmDeviceModel>();
		/// <summary>
		/// Adds a device to be kept track of and interact with.
		/// </summary>
		/// <param name="model">The device to add.</param>
		public static void Add(CfmDeviceModel model)
		{
			lock (_models)
			{
				if (!_models.Contains(model))
				{
					model.Disposed += OnModelDisposed;
					_models.Add(model);
				}
			}
		}
		

		private static void OnModelDisposed(object sender, System.EventArgs e)
		{
			lock (_models)
			{
				_models.Remove(sender as CfmDeviceModel);
			}
		}

		/// <summary>
		/// Retrieves list of all device numbers.
		/// </summary>
		public static void GetDeviceList(out int[] numbers, out string[] descriptions)
		{
			numbers = new int[AutoProfiler._models.Count];
			descriptions = new string[AutoProfiler._models.Count];
			for (int i = 0; i < numbers.Length; i++)
			{
				numbers[i] = AutoProfiler._models[i].Id;
				descriptions[i] = AutoProfiler._models[i].ToString();
			}
		}

		private static CfmDeviceModel GetModelWith(int id)
		{
			lock (_models)
			{
				foreach (CfmDeviceModel m in _models)
				{
					if (m.Id == id)
					{
						return m;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Attempts to load a profile to the specified device.
		/// </summary>
		/// <param name="path">The path of the profile.</param>
		/// <param name="id">The device to load to.</param>
		/// <param name="channel">The channel in the device to load to.</param>
		public static LoadProfileError LoadProfile(string path, int id, int channel)
		{
			CfmDeviceModel d = AutoProfiler.GetModelWith(id);
			if (d == null)
			{
				return LoadProfileError.InvalidId;
			}
			if (channel < 1 || channel > d.ChannelCount)
			{
				return LoadProfileError.InvalidChannel;
			}

			LoadProfileError ret = LoadProfileError.None;

			string authors;
			IChannelSettings chandat = null;
			IDeviceSettings devdat = null;
			HardwareSettings hardwaredat = null;
			ICurveResponse runcurve = null;

			// Profile doesn't exist, so default values are expected.
			if (!File.Exists(path))
			{
				// Get default settings
				try
				{
					switch (d.CfmType)
					{
						case CfmType.Cfm4000:
						case CfmType.Cfm2000:
							chandat = ChannelSettings.Default;
							devdat = DeviceSettings.Default;
							break;
						case CfmType.Cfm2100:
							// Restore to factory defaults and retrieve values from device.
							d.ResetToDefaults("");
							chandat = d.Channels[channel - 1].ReadChannelSettings();
							devdat = d.ReadDeviceSettings();
							break;
					}

					hardwaredat = HardwareSettings.Default;
				}
				catch
				{
					// Couldn't even communicate with device.
					ret |= LoadProfileError.DeviceCommError;
				}

				// Get learn curve from device for saving learn curve in profile.
				try
				{
					runcurve = d.Channels[channel - 1].Memory.LearnCurve;

					// Should be nothing here. We're just reading from the device.
					ret |= LoadProfileError.AutoCreateDefaults;

					// Create a new profile with the default data.
					CfmFiles.SaveSettings(path, d.CfmType, runcurve, chandat, hardwaredat, devdat);
				}
				catch
				{
					// Couldn't create the default profile.
					ret |= LoadProfileError.AccessDenied;
				}
			}

			InputSettingsResponse[] insettings = null;
			OutputSettingsResponse[] outsettings = null;

			// Attempt to load the profile from disk.
			try
			{
				CfmFiles.LoadSettings(path, (ushort)channel, out authors, out runcurve, out chandat, out hardwaredat, out devdat, out insettings, out outsettings);
				chandat.Channel = (byte)channel;
				if (d.CfmType != CfmType.Cfm2100)
				{
					hardwaredat.Channel = (byte)channel;
				}
			}
			catch
			{
				// Incompatible or invalid profile. Can't do anything with it.
				ret |= LoadProfileError.InvalidProfile;
			}

			// With the profile loaded from disk w/o problems, write the data to the device.
			if (ret == LoadProfileError.None || ret == LoadProfileError.AutoCreateDefaults)
			{
				// Flag to let other watchers know that there is a loading process going on.
				_isloading = true;
				// Flag to determine if there were any communication problems.
				bool success = true;

				if (d.CfmType == CfmType.Cfm2100)
				{
					foreach (InputSettingsResponse ins in insettings)
					{
						success &= d.Write(ins.Settings);
					}
					foreach (OutputSettingsResponse outs in outsettings)
					{
						success &= d.Write(outs.Settings);
					}
				}
				else
				{
					success &= d.Write(hardwaredat);
				}
				success &= d.Write(devdat);
				success &= d.Write(chandat);

				if (runcurve != null)
				{
					success &= d.Send(runcurve);
				}
				
				// Assign path to device channel so that it will be reloaded on start-up.
				d.Channels[channel - 1].Registry.ProfilePath = path;

				// Since the settings were uploaded to the device, save it in the registry to indicate
				// that no re-query is necessary on start-up.
				d.Registry.Save();

				_isloading = false;
				if (success)
				{
					return LoadProfileError.None;
				}
				return LoadProfileError.DeviceCommError;
			}

			// Nothing else could be done. Return the error.
			return ret;
		}
	}
}

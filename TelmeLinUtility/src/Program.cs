/*
 * Writes per-user registry settings for TelmeLin from command-line options. "/licenseCode" stores
 * the next argument as UTF-8 bytes, and "/AutoRun" parses the next argument as a boolean to add or
 * remove a Run entry for TelmeLin.exe in silent mode. Each handler rejects a missing value or one
 * starting with "/". Any failure, including an option given last with no value, makes Main return
 * 1; otherwise it returns 0.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.IO;
using System.Reflection;

namespace TelmeLinUtility
{
	class Program
	{
		public const string AUTORUN_REGISTRY_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
		public const string AUTORUN_REGISTRY_VALUE = "TelmeLin";
		public const string PARAM_SILENTMODE = "/silent";

		static int Main(string[] args)
		{
			// Values are not skipped, so after "/AutoRun true" the loop also reaches "true", which
			// matches no case and is ignored like any unknown argument.
			for (int n = 0; n < args.Length; n++)
			{
				try
				{
					switch (args[n])
					{
						case "/licenseCode":
							HandleLicenseParameter(args[n + 1]);
							break;
						case "/AutoRun":
							HandleAutoRunParameter(args[n + 1]);
							break;
					}
				}
				catch(ArgumentOutOfRangeException)
				{
					throw new Exception(String.Format("Value for {0} parameter not specified", args[n]));
				}
				catch (Exception)
				{
					return 1;
				}
			}
			
			return 0;
		}

		/// <summary>
		/// "/AutoRun": [boolean value]
		/// </summary>
		static void HandleAutoRunParameter(string parameterValue)
		{
			if (string.IsNullOrEmpty(parameterValue) || parameterValue.StartsWith("/"))
			{
				throw new Exception("Value for AutoRun parameter not specified");
			}

			try
			{
				// bool.Parse accepts "true" or "false" in any letter case, so "yes" throws a
				// FormatException and Main returns 1.
				SetAutoRunKey(!string.IsNullOrEmpty(parameterValue) && bool.Parse(parameterValue));
			}
			catch (Exception x)
			{
				throw new Exception("Error AutoRun parameter handling", x);
			}
		}

		/// <summary>
		/// "/licenseCode": [Utf-8 encoded string]
		/// </summary>
		static void HandleLicenseParameter(string parameterValue)
		{
			if (string.IsNullOrEmpty(parameterValue) || parameterValue.StartsWith("/"))
			{
				throw new Exception("Value for License parameter not specified");
			}
			var licenseCode = Encoding.UTF8.GetBytes(parameterValue);
			if (licenseCode != null)
			{
				SaveLicense(licenseCode);
			}
		}

		/// <summary>
		/// Set or delete the Autorun key
		/// </summary>
		static void SetAutoRunKey(bool val)
		{
			try
			{
				// If the Run key cannot be opened, neither branch changes anything.
				RegistryKey key = Registry.CurrentUser.OpenSubKey(AUTORUN_REGISTRY_KEY, true);

				if (val)
				{
					if (key != null)
					{
						// The path is quoted so spaces in it survive, e.g. "C:\My
						// Apps\TelmeLin.exe" /silent.
						key.SetValue(AUTORUN_REGISTRY_VALUE, string.Format(@"""{0}"" {1}",
							Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "TelmeLin.exe"),
							PARAM_SILENTMODE));
					}
				}
				else
				{
					if (key != null)
					{
						// Passing false means a missing value is not an error, so disabling twice
						// succeeds.
						key.DeleteValue(AUTORUN_REGISTRY_VALUE, false);
					}
				}
			}
			catch (Exception x)
			{
				throw new Exception(string.Format("Unable set RunOnLoad={0}", val), x);
			}
		}

		/// <summary>
		/// Save license code data to the registry
		/// </summary>
		static void SaveLicense(byte[] licenseCode)
		{
			// CreateSubKey also opens an existing key, so a new license overwrites the stored
			// value.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\TelmeLin", RegistryKeyPermissionCheck.ReadWriteSubTree);
			if (key != null)
			{
				key.SetValue("License", licenseCode, RegistryValueKind.Binary);
			}
		}
	}
}

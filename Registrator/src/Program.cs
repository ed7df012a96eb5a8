/*
 * Reads a license string from the command line and writes its UTF-8 bytes as a binary value under
 * the current user's registry hive. The exit code is 0 on success and 1 when any step throws.
 */
using System;
using System.Text;
using Microsoft.Win32;

namespace Registrator {
    class Program {
        /// <summary>
        /// Stays null until a /licenseCode value is parsed; SaveLicense reads it from here.
        /// </summary>
        static byte[] licenseCode;

        static int Main(string[] args) {
            int i;

            for (i = 0; i < args.Length; i++) {
                try {
                    switch (args[i]) {
                        case "/licenseCode": {
                            
                            // A missing trailing value indexes past args, and the general catch
                            // turns that into exit code 1.
                            string licenseCodeStr = args[i + 1];
                            if (licenseCodeStr.StartsWith("/")) {
                                throw new Exception(String.Format("Value for {0} parameter not specified", args[i]));
                            }
                                
                            licenseCode = Encoding.UTF8.GetBytes(licenseCodeStr);
                        }
                        break;
                    }

                    // Runs for every later argument too, so "/licenseCode abc" writes once for the
                    // switch and again when "abc" is visited.
                    if (licenseCode != null) {
                        SaveLicense();
                    }
                }
                catch (ArgumentOutOfRangeException) {
                    throw new Exception(String.Format("Value for {0} parameter not specified", args[i]));
                }
                catch (Exception) {
                    return 1;
                }
            }

            return 0;
        }

        private static void SaveLicense() {
            // CreateSubKey also opens an existing key, so repeated runs overwrite the value.
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\TelmeLin", RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (key != null) {
                key.SetValue("License", licenseCode, RegistryValueKind.Binary);
            }
        }
    }
}

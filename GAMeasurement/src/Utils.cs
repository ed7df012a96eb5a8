using System;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace GAMeasurement
{
    /// <summary>
    /// Helpers for building the client ID and for reflection checks.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Gets the unique user identifier.
        /// </summary>
        public static string GetClientID()
        {
            // The same OS version, machine name and user name always produce the same ID. For
            // example "Microsoft Windows NT 6.1...; PC; user" hashes to a fixed value.
            OperatingSystem os = Environment.OSVersion;
            string clientid = String.Format("{0}; {1}; {2}",
                os.VersionString, Environment.MachineName, Environment.UserName);
            return clientid.GetHash();
        }

        /// <summary>
        /// Gets md5 hash for specified string.
        /// </summary>
        /// <param name="src">String to calculate hash.</param>
        /// <returns></returns>
        public static string GetHash(this string src)
        {
            // Hashes the UTF-16 bytes, so the result differs from an MD5 of the UTF-8 text. The
            // output is 32 upper-case hex characters with the dashes removed.
            Byte[] arr = Encoding.Unicode.GetBytes(src);
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(arr);
            return BitConverter.ToString(hash).Replace("-", String.Empty);
        }

        /// <summary>
        /// Determines whether specified value am nullable type.
        /// </summary>
        public static bool IsNullable<T>(T obj)
        {
            // Returns true for null, for reference types and for Nullable<T>. It returns false
            // only for plain value types known at compile time.
            if (obj == null) 
                return true;
            Type type = typeof(T);
            if (!type.IsValueType) 
                return true;
            if (Nullable.GetUnderlyingType(type) != null) 
                return true;
            return false;
        }
    }
}

using System;
using System.Text;
using Xunit;

namespace TelmeLin.Tests
{
    public class LicenseProgramTests
    {
        static string Base64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        [Theory]
        [InlineData("Registrator.exe")]
        [InlineData("TelmeLinUtility.exe")]
        public void LicenseCodeIsStoredAsUtf8Bytes(string exe)
        {
            using (var home = new MonoHome())
            {
                Assert.Equal(0, home.Run(exe, "/licenseCode", "Zé-42"));
                Assert.Equal(Base64("Zé-42"), home.UserValue(@"Software\TelmeLin", "License"));
            }
        }

        [Theory]
        [InlineData("Registrator.exe")]
        [InlineData("TelmeLinUtility.exe")]
        public void MissingLicenseValueFails(string exe)
        {
            using (var home = new MonoHome())
            {
                Assert.Equal(1, home.Run(exe, "/licenseCode"));
                Assert.Equal(1, home.Run(exe, "/licenseCode", "/other"));
                Assert.Null(home.UserValue(@"Software\TelmeLin", "License"));
            }
        }

        [Fact]
        public void AutoRunSetsThenDeletesTheRunValue()
        {
            const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            using (var home = new MonoHome())
            {
                System.IO.Directory.CreateDirectory(home.UserKey(run));
                Assert.Equal(0, home.Run("TelmeLinUtility.exe", "/AutoRun", "true"));
                var value = home.UserValue(run, "TelmeLin");
                Assert.EndsWith("TelmeLin.exe\" /silent", value);

                Assert.Equal(0, home.Run("TelmeLinUtility.exe", "/AutoRun", "false"));
                Assert.Null(home.UserValue(run, "TelmeLin"));

                Assert.Equal(1, home.Run("TelmeLinUtility.exe", "/AutoRun", "yes"));
            }
        }
    }
}

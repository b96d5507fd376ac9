/*
 * Checks that the crypt helpers turn text into something different and back again, and that Config
 * and Api.Registry write settings to the registry and read them back. The tests change the shared
 * static Config and the registry directly. They depend on test parallelization being turned off
 * for the assembly, so no other test writes the same keys while one of them runs.
 */
using System;
using System.Linq;
using BewerbungAddin.Api;
using Xunit;
using WinRegistry = Microsoft.Win32.Registry;

namespace BewerbungAddin.Tests
{
    /// <summary>The library calls round-trip, and settings are read from and written to the registry.</summary>
    public class LibraryTests
    {
        private const string DatabaseKey = @"Software\ellatra Software und Consulting AG\velvoDex\Database";

        [Fact]
        public void PriteBexCryptRoundTripsWithEveryAlgorithm()
        {
            // The loop covers every value of CryptAlgorithm, so any algorithm added to the enum is
            // checked without editing the test.
            foreach (CryptAlgorithm algorithm in Enum.GetValues(typeof(CryptAlgorithm)))
            {
                string secret = PriteBex_Core_Crypt.Encrypt("Geheimes Passwort ä", algorithm);
                // Passing this check shows that Encrypt changed the text. The umlaut checks that
                // non-ASCII characters survive the round trip.
                Assert.NotEqual("Geheimes Passwort ä", secret);
                Assert.Equal("Geheimes Passwort ä", PriteBex_Core_Crypt.Decrypt(secret, algorithm));
            }
            Assert.Equal("abc", PriteBex_Core_Crypt.Decrypt(PriteBex_Core_Crypt.Encrypt("abc", "Kennwort", "Salz1234"), "Kennwort", "Salz1234"));
            // Applying SimpleCryptVb6 twice gives back the input, so the test expects it to be its
            // own inverse.
            Assert.Equal("Hello", PriteBex_Core_Crypt.SimpleCryptVb6(PriteBex_Core_Crypt.SimpleCryptVb6("Hello")));
        }

        [Fact]
        public void CryptoRoundTripsAsHexText()
        {
            string secret = Crypto.Encrypt("hr-passwort");
            // The input "hr-passwort" has 11 characters, and the pattern asks for exactly 11
            // uppercase hex byte pairs. That is one byte of output per character.
            Assert.Matches("^([0-9A-F]{2}){11}$", secret);
            Assert.Equal("hr-passwort", Crypto.Decrypt(secret));
        }

        [Fact]
        public void ConfigIsStoredForTheUserWithTheEncryptedPasswordAndLoadsAgain()
        {
            Config.CurrentConfig.NtAuth = false;
            Config.CurrentConfig.Username = "hr";
            Config.CurrentConfig.Password = "geheim";
            Config.CurrentConfig.UrlApi = "http://hr.example:8080";
            Config.CurrentConfig.UseLocalApi = false;
            Config.CurrentConfig.DatabaseGuidApi = "key-1";
            Config.LastAttachmentType = 4;
            Config.SaveConfig();

            var stored = WinRegistry.CurrentUser.OpenSubKey(@"Software\Northwind Labs\Outlook");
            // Comparing against a fresh Encrypt of the same password works only because
            // Crypto.Encrypt gives the same output for the same input.
            Assert.Equal(Crypto.Encrypt("geheim"), stored.GetValue("Passwort"));
            // Both arguments are compared as objects, so the value must come back as the integer
            // 4; a stored string "4" would fail.
            Assert.Equal(4, stored.GetValue("LastAttachmentType"));

            // Every field is blanked and UseLocalApi is flipped, so each value checked after
            // LoadConfig must come from the registry.
            Config.CurrentConfig.Username = Config.CurrentConfig.Password = Config.CurrentConfig.UrlApi = Config.CurrentConfig.DatabaseGuidApi = "";
            Config.CurrentConfig.UseLocalApi = true;
            Config.LastAttachmentType = 0;
            Config.LoadConfig();
            Assert.Equal(new object[] { "hr", "geheim", "http://hr.example:8080", "key-1", false, 4 },
                new object[] { Config.CurrentConfig.Username, Config.CurrentConfig.Password, Config.CurrentConfig.UrlApi, Config.CurrentConfig.DatabaseGuidApi, Config.CurrentConfig.UseLocalApi, Config.LastAttachmentType });
        }

        [Fact]
        public void RegistryGivesDefaultsUntilValuesAreSet()
        {
            // With nothing stored, the port is 33034 and the query timeout is 30 * 60 = 1800.
            Assert.Equal(33034, Api.Registry.GetHRApplicationServiceDefaultPort());
            Assert.Equal(30 * 60, Api.Registry.GetQueryTimeout());
            Api.Registry.CreateUserRegistryPath(DatabaseKey);
            // The value is written as the string "120" and read back as the number 120.
            Api.Registry.SetUserValue(DatabaseKey, "QueryTimeout", "120");
            Assert.Equal(120, Api.Registry.GetQueryTimeout());

            Api.Registry.CreateMachineRegistryPath(DatabaseKey);
            Api.Registry.SetMachineValue(Api.Registry.RegistryPath.Server, "sql-1");
            Api.Registry.SetMachineValue(DatabaseKey, "MAINDIR", "/opt/hr");
            Assert.Equal("sql-1", Api.Registry.GetMachineValue(Api.Registry.RegistryPath.Server));
            // GetDataPath takes MAINDIR and appends "/Datenbank".
            Assert.Equal("/opt/hr/Datenbank", Api.Registry.GetDataPath());
            // Names are compared in lower case, so the case of the subkey created above does not
            // matter.
            Assert.Contains("database", Api.Registry.GetMachinePaths(@"Software\ellatra Software und Consulting AG\velvoDex").Select(p => p.ToLowerInvariant()));

            Assert.Equal(Api.Registry.OfficeProfiles.Silver, Api.Registry.GetOfficeProfile(false));
            Api.Registry.SetOfficeProfile(true, Api.Registry.OfficeProfiles.Black);
            Assert.Equal(Api.Registry.OfficeProfiles.Black, Api.Registry.GetOfficeProfile(true));
        }
    }
}

/*
 * Static helpers that read and write strings and DWORDs under HKCU and HKLM. Most of them use one
 * fixed application key with Database and Terminalserver subkeys. Getters return the given default
 * when the key or the value is missing, and the numeric getters parse the stored text with
 * int.Parse. The RegistryPath overloads map enum members to value names under the Database key. A
 * pair of methods stores and converts the Office theme selection for Office 14.0 and 15.0.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Security.Permissions;
using System.IO;

namespace BewerbungAddin.Api
{
    public static class Registry
    {
        #region Enums

        /// <summary>
        /// Starting Blue at 1 numbers the members 1 to 6; the Office profile methods depend on
        /// White being 4.
        /// </summary>
        public enum OfficeProfiles
        {
            Blue = 1,
            Silver,
            Black,
            White,
            LightGray,
            DarkGray
        }

        /// <summary>
        /// Symbolic value names under the Database key. Each RegistryPath accessor maps only some
        /// members and throws ArgumentOutOfRangeException for the rest; OEM is mapped by none of
        /// them.
        /// </summary>
        public enum RegistryPath
        {
            Database,
            Server,
            Username,
            Password,
            Description,
            Version,
            Build,
            OEM
        }

        #endregion

        public const string SqlUserPre = "<SQL_USER_PREFIX>";

        /// <summary>
        /// Opens the HKLM subkey read-only. A missing key returns defaultValue directly, and a
        /// missing value returns it through GetValue's default; either way the result is converted
        /// with ToString.
        /// </summary>
        public static string GetMachineValue(string path, string element, string defaultValue)
        {
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path))
            {
                if (key == null)
                    return defaultValue;
                return key.GetValue(element, defaultValue).ToString();
            }
        }

        /// <summary>
        /// A user setting overrides the machine setting, and blank or whitespace-only text counts
        /// as unset. If neither is set, the result is 30*60 = 1800; non-numeric text makes
        /// int.Parse throw FormatException.
        /// </summary>
        public static int GetQueryTimeout()
        {
            string queryTimeout = GetUserValue(@"SOFTWARE\ellatra Software und Consulting AG\velvoDex\Database","QueryTimeout","");

            if ( string.IsNullOrWhiteSpace(queryTimeout))
            {
                queryTimeout = GetMachineValue(@"SOFTWARE\ellatra Software und Consulting AG\velvoDex\Database","QueryTimeout","");
            }

            if ( string.IsNullOrWhiteSpace(queryTimeout))
                return 30*60;
            else

                return int.Parse(queryTimeout);
        }

        /// <summary>
        /// CreateSubKey also opens a key that already exists, so repeated calls are harmless; the
        /// handle is closed at once because only the key's existence matters.
        /// </summary>
        public static void CreateUserRegistryPath(string path)
        {
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path);
            key?.Close();
        }

        public static void CreateMachineRegistryPath(string path)
        {
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path);
        }

        public static string GetTerminalServerDrive()
        {
            return GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Terminalserver", "UserLaufwerk", "");
        }

        public static string GetTerminalServerUserHome()
        {
            return GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Terminalserver", "UserHome", "");
        }

        /// <summary>
        /// A missing key or value reads as "0" and parses to 0; non-numeric text throws.
        /// </summary>
        public static int TerminalServerAnzahlUser()
        {
            return int.Parse(GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Terminalserver", "AnzahlUser", "0"));
        }

        /// <summary>
        /// The default port and the configured port both fall back to 33034 when unset, and both
        /// throw on non-numeric text.
        /// </summary>
        public static int GetHRApplicationServiceDefaultPort()
        {
            return int.Parse(GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", "HRApplicationDefaultPort", "33034"));
        }

        public static int GetHRApplicationServicePort()
        {
            return int.Parse(GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", "HRApplicationPort", "33034"));
        }

        /// <summary>
        /// Reads "MainDir", the same value that GetMainDir reads as "MAINDIR", because registry
        /// value names are case-insensitive; Path.Combine appends "Addins\" with a trailing
        /// separator.
        /// </summary>
        public static string GetAddinPath()
        {
            string s = GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", "MainDir", "");
            return Path.Combine(s, @"Addins\");
        }

        public static int GetProductLine()
        {
            return int.Parse(GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", "PRODUCTLINE", "0"));
        }
        /// <summary>
        /// Fetches a string from a subkey in the user part of the registry
        /// </summary>
        /// <returns></returns>
        public static string GetUserValue(string path, string key, string defaultValue)
        {
            // Same default rules as GetMachineValue, but read from HKCU.
            using (RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path))
            {
                if (rk == null)
                    return defaultValue;

                return rk.GetValue(key, defaultValue).ToString();
            }
        }

        /// <summary>
        /// Opens the key writable. A missing key means nothing is written and no error is raised,
        /// so the key must first be created with CreateUserRegistryPath.
        /// </summary>
        public static void SetUserValue(string path, string key, int value)
        {
            RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true);

            rk?.SetValue(key, value, RegistryValueKind.DWord);
            rk?.Close();
        }

        /// <summary>
        /// String variant of the DWORD setter above, also doing nothing when the key is missing.
        /// </summary>
        public static void SetUserValue(string path, string key, string value)
        {
            RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true);

            rk?.SetValue(key, value, RegistryValueKind.String);
            rk?.Close();
        }

        /// <summary>
        /// Does nothing when the key is missing; without write access to that HKLM key, OpenSubKey
        /// throws SecurityException.
        /// </summary>
        public static void SetMachineValue(string path, string key, string value, RegistryValueKind registryValueKind)
        {
            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);

            rk?.SetValue(key, value, registryValueKind);
        }

        public static void SetMachineValue(string path, string key, string value)
        {
            SetMachineValue(path, key, value, RegistryValueKind.String);
        }

        /// <summary>
        /// Checks, if this host is a terminal server
        /// </summary>
        /// <returns></returns>
        public static bool IsTerminalserver()
        {
            // Any text other than exactly "0" counts as true, such as "1" or "yes"; a missing key
            // or value reads as "0".
            return GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", "IsTerminalserver", "0") != "0";
        }

        /// <summary>
        /// Gets you if the OS is WindowsXp or NOT
        /// </summary>
        /// <returns></returns>
        public static bool IsWindowsXp()
        {
            // True only on the NT platform with major.minor at most 5.1, so 5.0 and 5.1 pass while
            // 5.2 and 6.0 do not.
            Version winXP = new Version(5, 1);
            return Environment.OSVersion.Platform == PlatformID.Win32NT && new Version(Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor) <= winXP;
        }

        /// <summary>
        /// Returns the template user path for a terminal server
        /// </summary>
        /// <returns></returns>
        public static string GetTerminalServerTemplatePath()
        {
            return GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Terminalserver", "Vorlageuser", "");
        }

        /// <summary>
        /// Returns the datapath, the folder Datenbank below the main dir
        /// </summary>
        /// <returns></returns>
        public static string GetDataPath()
        {
            // Appends Datenbank to MAINDIR, so C:\App becomes C:\App\Datenbank.
            return Path.Combine(GetMainDir(), "Datenbank");
        }

        /// <summary>
        /// Returns the OnlineUpdate Path
        /// </summary>
        /// <returns></returns>
        public static string GetOnlineUpdateDir()
        {
            return GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", "ONLINEUPDATEDIR", "");
        }

        /// <summary>
        /// Returns the Office program dir
        /// </summary>
        /// <returns></returns>
        public static string GetOfficeDir()
        {
            return GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", "OFFICEDIR", "");
        }

        /// <summary>
        /// Returns the maindir registry value
        /// </summary>
        /// <returns></returns>
        public static string GetMainDir()
        {
            return GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", "MAINDIR", "");
        }

        /// <summary>
        /// Gets the value of the registry elements, specified as RegistryPath
        /// </summary>
        /// <param name="regPath"></param>
        /// <returns></returns>
        public static string GetUserValue(RegistryPath regPath)
        {
            string value;

            // Only the five connection values can be read from HKCU; Version, Build and OEM throw
            // here.
            switch (regPath)
            {
                case RegistryPath.Database:
                    value = "Datenbank";
                    break;
                case RegistryPath.Username:
                    value = "Benutzer";
                    break;
                case RegistryPath.Password:
                    value = "Passwort";
                    break;
                case RegistryPath.Description:
                    value = "Descr";
                    break;
                case RegistryPath.Server:
                    value = "Server";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("regPath");
            }

            return GetUserValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", value, "");
        }

        /// <summary>
        /// Gets the value of the registry elements, specified as RegistryPath
        /// </summary>
        /// <param name="regPath"></param>
        /// <returns></returns>
        public static string GetMachineValue(RegistryPath regPath)
        {
            string value;

            // Adds CURRENTVERSION and CURRENTBUILD to the HKCU mapping, read from HKLM; OEM still
            // throws.
            switch (regPath)
            {
                case RegistryPath.Database:
                    value = "Datenbank";
                    break;
                case RegistryPath.Username:
                    value = "Benutzer";
                    break;
                case RegistryPath.Password:
                    value = "Passwort";
                    break;
                case RegistryPath.Description:
                    value = "Descr";
                    break;
                case RegistryPath.Server:
                    value = "Server";
                    break;
                case RegistryPath.Version:
                    value = "CURRENTVERSION";
                    break;
                case RegistryPath.Build:
                    value = "CURRENTBUILD";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("regPath");
            }

            return GetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", value, "");
        }

        /// <summary>
        /// Sets the value of the registry elements, specified as RegistryPath
        /// </summary>
        /// <param name="regPath"></param>
        /// <param name="value"></param>
        public static void SetMachineValue(RegistryPath regPath, string value)
        {
            string element;

            switch (regPath)
            {
                case RegistryPath.Database:
                    element = "Datenbank";
                    break;
                case RegistryPath.Username:
                    element = "Benutzer";
                    break;
                case RegistryPath.Password:
                    element = "Passwort";
                    break;
                case RegistryPath.Description:
                    element = "Descr";
                    break;
                case RegistryPath.Server:
                    element = "Server";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("regPath");
            }

            // Stores the value as a string through the path-based overload, so a missing key is
            // again a silent no-op.
            SetMachineValue(@"Software\ellatra Software und Consulting AG\velvoDex\Database", element, value);
        }

        /// <summary>
        /// Gets the selected profile from HKEY_CURRENT_USER\Software\Microsoft\Office\14.0 or 15.0\Common
        /// </summary>
        /// <param name="newOfficeVersion">True if office version newer or equal Office 2013</param>
        /// <returns></returns>
        public static OfficeProfiles GetOfficeProfile(bool newOfficeVersion)
        {
            // The parameter alone picks the Office hive: true reads 15.0, false reads 14.0.
            int majorOfficeVersion = newOfficeVersion ? 15 : 14;
            string path = $"Software\\Microsoft\\Office\\{majorOfficeVersion}.0\\Common";
            RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path);
            if (rk != null)
            {
                if (newOfficeVersion)
                {
                    object o = rk.GetValue("UI Theme");
                    if (o != null)
                    {
                        // "UI Theme" is zero-based and is shifted by White (4): 0 gives White, 1
                        // gives LightGray and 2 gives DarkGray.
                        return (OfficeProfiles)(int.Parse(o.ToString()) + (int)OfficeProfiles.White);
                    }

                    // A missing value is written with the default before that default is returned,
                    // so the next read finds it.
                    SetOfficeProfile(newOfficeVersion, OfficeProfiles.White);
                }
                else
                {
                    object o = rk.GetValue("Theme");
                    if (o != null)
                    {
                        // "Theme" maps straight onto the enum: 1 is Blue, 2 is Silver and 3 is
                        // Black.
                        return (OfficeProfiles)int.Parse(o.ToString());
                    }

                    SetOfficeProfile(newOfficeVersion, OfficeProfiles.Silver);
                }
            }

            // Also reached when the Common key is missing, and in that case nothing is written.
            return newOfficeVersion ? OfficeProfiles.White : OfficeProfiles.Silver;
        }

        public static void SetOfficeProfile(bool newOfficeVersion, OfficeProfiles profile)
        {
            int majorOfficeVersion = newOfficeVersion ? 15 : 14;
            string path = $"Software\\Microsoft\\Office\\{majorOfficeVersion}.0\\Common";
            RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true);

            // Creates the key when it is absent, so the value can still be written on a fresh
            // profile.
            if (rk == null)
                rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path);

            if (rk != null)
            {
                // Inverse of GetOfficeProfile: DarkGray (6) is stored as UI Theme 2, while Silver
                // is stored as Theme 2.
                if (newOfficeVersion)
                    rk.SetValue("UI Theme", (int)profile - (int)OfficeProfiles.White, RegistryValueKind.DWord);
                else
                    rk.SetValue("Theme", (int) profile, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Gets a list of paths, contained in the given registry path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetMachinePaths(string path)
        {
            // A missing key gives an empty list rather than null.
            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path);

            if (rk != null)
                return rk.GetSubKeyNames().ToList();
            return new List<string>();
        }

        /// <summary>
        /// Gets a list of paths, contained in the given registry path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetUserPaths(string path)
        {
            RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path);

            if (rk != null)
                return rk.GetSubKeyNames().ToList();
            return new List<string>();
        }

        /// <summary>
        /// Returns the administrator application path(onlineupdatedir)
        /// </summary>
        /// <returns></returns>
        public static string GetAdministratorProgram()
        {
            // Joins ONLINEUPDATEDIR with HR Services\Administrator\Admin.exe.
            return Path.Combine(GetOnlineUpdateDir(), @"HR Services\Administrator", @"Admin.exe");
        }

        public static bool IsElsterTestSystem()
        {
            throw new NotImplementedException("IsElsterTestSystem not used anymore from 2015.2, please use 'Optionen_Database_Status_DT' Data Table");
        }

        public static void SetElsterTestSystem(bool IsTest)
        {
            throw new NotImplementedException("IsElsterTestSystem not used anymore from 2015.2, please use 'Optionen_Database_Status_DT' Data Table");
        }
    }
}

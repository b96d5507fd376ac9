/*
 * Keeps the add-in's active connection settings as static state shared by the whole add-in. A
 * target selector picks one ConfigTargetClass from ConfigTargetCollection, and all reads and
 * writes go through CurrentConfig. SaveConfig writes the settings to a fixed HKEY_CURRENT_USER key
 * through Registry and then calls LoadConfig, so the live object matches what was stored. The
 * connection-string properties build SQL Server connection strings from the same object. Only the
 * Standard target stores its connection fields; the last attachment type is stored for every
 * target.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace BewerbungAddin
{
	static class Config
	{

		/// <summary>
		/// Selects which collection entry CurrentConfig returns; it also decides whether saving and
		/// loading touch the connection fields and which connect timeout is used.
		/// </summary>
		private static TargetConfiguration _target = TargetConfiguration.Standard;

		private static ConfigTargetCollection _targetCollection = new ConfigTargetCollection();
		/// <summary>
		/// Each call returns the same stored instance from the collection, so setting properties on
		/// it, as LoadConfig and the config form do, changes the live configuration directly.
		/// </summary>
		public static ConfigTargetClass CurrentConfig
		{
			get
			{
				return _targetCollection.Target(_target);
			}
		}


		/// <summary>
		/// Shared by all targets and stored as a DWORD.
		/// </summary>
		private static int _lastAttachmentType = 0;
		public static int LastAttachmentType
		{
			get
			{
				return _lastAttachmentType;
			}
			set
			{
				_lastAttachmentType = value;
			}
		}
		public static void SaveConfig()
		{
			Registry reg = new Registry();

			string strTree = @"Software\Northwind Labs\Outlook";

			// The parent keys are created one level at a time because Registry.SetValue only opens
			// an existing path and swallows its errors; without these calls the first save would
			// write nothing.
			reg.CreateKey(Registry.HKEY.HKEY_Current_User, @"Software", "Northwind Labs");
			reg.CreateKey(Registry.HKEY.HKEY_Current_User, @"Software\Northwind Labs", "Outlook");

			if (_target == TargetConfiguration.Standard)
			{
				// Booleans are stored as DWORD 1 or 0, and LoadConfig reads any nonzero value as
				// true.
				reg.SetValue(Registry.HKEY.HKEY_Current_User, strTree, "NTAuth", CurrentConfig.NtAuth ? 1 : 0);
				reg.SetValue(Registry.HKEY.HKEY_Current_User, strTree, "Username", CurrentConfig.Username);
				// Only the result of Crypto.Encrypt is written; LoadConfig passes the stored text
				// back through Crypto.Decrypt.
				reg.SetValue(Registry.HKEY.HKEY_Current_User, strTree, "Passwort", Crypto.Encrypt(CurrentConfig.Password));

				reg.SetValue(Registry.HKEY.HKEY_Current_User, strTree, "UrlApi", CurrentConfig.UrlApi);
				reg.SetValue(Registry.HKEY.HKEY_Current_User, strTree, "DatabaseGuidApi", CurrentConfig.DatabaseGuidApi);
				reg.SetValue(Registry.HKEY.HKEY_Current_User, strTree, "UseLocalApi", CurrentConfig.UseLocalApi ? 1 : 0);
			}

			//'Ausnahme: Zuletzt genutzter Anlagetyp wird geteilt!
			reg.SetValue(Registry.HKEY.HKEY_Current_User, strTree, "LastAttachmentType", LastAttachmentType);

			// Reading back right away makes the in-memory values match the registry, including the
			// password after its Encrypt/Decrypt round trip.
			LoadConfig();
		}

		/// <summary>
		/// Registry getters swallow errors, so missing keys or values load as "" or 0; on a first
		/// run NtAuth and UseLocalApi come back false and the text fields empty.
		/// </summary>
		public static void LoadConfig()
		{
			Registry reg = new Registry();
			int value = 0;

			string strTree = @"Software\Northwind Labs\Outlook";

			// Read for every target, but applied only inside the Standard branch.
			value = reg.GetValInt(Registry.HKEY.HKEY_Current_User, strTree, "NTAuth");
			if (_target == TargetConfiguration.Standard)
			{
				CurrentConfig.NtAuth = value != 0;
				CurrentConfig.Username = reg.GetValString(Registry.HKEY.HKEY_Current_User, strTree, "Username");
				CurrentConfig.Password = Crypto.Decrypt(reg.GetValString(Registry.HKEY.HKEY_Current_User, strTree, "Passwort"));

				CurrentConfig.UrlApi = reg.GetValString(Registry.HKEY.HKEY_Current_User, strTree, "UrlApi");
				CurrentConfig.DatabaseGuidApi = reg.GetValString(Registry.HKEY.HKEY_Current_User, strTree, "DatabaseGuidApi");

				value = reg.GetValInt(Registry.HKEY.HKEY_Current_User, strTree, "UseLocalApi");
				CurrentConfig.UseLocalApi = value != 0;
			}

			LastAttachmentType = reg.GetValInt(Registry.HKEY.HKEY_Current_User, strTree, "LastAttachmentType");

		}
		
        /// <summary>
        /// SqlConnectionStringBuilder quotes values that contain separators such as ';' or '='
        /// rather than letting them split the string. The timeout is 15 seconds for Standard and 60
        /// otherwise.
        /// </summary>
        public static string SqlConnection
        {
            get
            {
				var scsb = new System.Data.SqlClient.SqlConnectionStringBuilder();

				scsb.DataSource = CurrentConfig.SqlServer;
				scsb.InitialCatalog = CurrentConfig.Database;
				scsb.ApplicationName = "OutlookAddin";
				scsb.ConnectTimeout = _target == TargetConfiguration.Standard ? 15 : 60;

                // With NtAuth set, Username and Password are left out and the Windows login is
                // used.
                if (CurrentConfig.NtAuth)
                {
					scsb.IntegratedSecurity = true;
                }
                else
                {
					scsb.UserID = CurrentConfig.Username;
					scsb.Password = CurrentConfig.Password;
                }
				
				return scsb.ConnectionString;
            }
        }

        /// <summary>
        /// Builds the same fields by plain concatenation and also sets Persist Security Info=True,
        /// which the builder-based property does not.
        /// </summary>
        public static string SqlConnection_Old
        {
            get
            {
                string strConn = "Persist Security Info=True;APP=OutlookAddin";

                strConn += ";INITIAL CATALOG=" + CurrentConfig.Database;
                strConn += ";DATA SOURCE=" + CurrentConfig.SqlServer;

                if (CurrentConfig.NtAuth)
                {
                    strConn += ";Integrated Security=SSPI";
                }
                else
                {
                    strConn += ";User ID=" + CurrentConfig.Username;
                    strConn += ";Password=" + CurrentConfig.Password;
                }

                strConn += ";Connect Timeout=" + (_target == TargetConfiguration.Standard ? "15" : "60");

                return strConn;
            }
        }

        /// <summary>
        /// Shows frmException modally, so the caller waits until the dialog is closed.
        /// </summary>
        public static void ShowError(string error, Exception ex)
        {
            frmException dlgE = new frmException(error, ex);
            dlgE.ShowDialog();
        }

      

    }


}

/*
 * Holds one set of connection settings: SQL server, database, credentials, authentication mode and
 * API choice. Instances come from ConfigTargetCollection and are changed in place through
 * Config.CurrentConfig.
 */
namespace BewerbungAddin
{
	internal class ConfigTargetClass
	{

		public ConfigTargetClass(bool localApi, TargetConfiguration target, string sqlServer, string database, string username, string password)
		{
			this.Target = target;
			this.SqlServer = sqlServer;
			this.Database = database;
			this.Username = username;
			this.Password = password;
			// NtAuth always starts false; UrlApi and DatabaseGuidApi stay null until set.
			this.NtAuth = false;

			this.UseLocalApi = localApi;
		}

		public string Username { get; set; }

		private string _password;
		public string Password {
			get { return _password; }
			set { _password = value; } }

		public string SqlServer { get; set; }

		public string Database { get; set; }

		public TargetConfiguration Target { get; set; }

		public bool NtAuth { get; set; }


		//Api Stuff
		public string UrlApi { get; set; }

		public string DatabaseGuidApi { get; set; }

		public bool UseLocalApi { get; set; }

		/// <summary>
		/// Derived value that is true exactly when UseLocalApi is false, with no state of its own.
		/// </summary>
		public bool UseUserdefinedApi
		{
			get
			{
				return !UseLocalApi;
			}
		}
	}
}

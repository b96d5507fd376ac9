/*
 * Reads the recruiting option once, at construction, through SqlBase.ExecuteSql and exposes it as
 * two properties.
 */
using System.Data.SqlClient;
namespace BewerbungAddin
{
	public class RecruitmentSettings : SqlBase
	{
		public bool RecruitingEnabled {get; set;}

		public int RecruitingStateId { get; set; }

		public RecruitmentSettings(string connection) :base(connection)
		{

			string sql = @"select top 1 wert , bwstatusid
from optionen_database_dt,sysIData_BW_Status 
where aktiv<>0 and eingang<>0 and optionid=324";

			try
			{
				var dt = this.ExecuteSql(sql, false);

				if (dt.Rows.Count > 0)
				{
					// A value of "0" means disabled; any query or parse failure sets
					// RecruitingEnabled to false and leaves RecruitingStateId at 0.
					RecruitingEnabled = DbNull(dt.Rows[0][0], "0").Trim() != "0";
					RecruitingStateId = int.Parse(DbNull(dt.Rows[0][1], "0"));
				}
			}
			catch
			{
				RecruitingEnabled = false;
			}

		}
	}
}

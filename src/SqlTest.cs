/*
 * SqlTest checks that the connection works and that the current login maps to a desktop user in
 * sec_login_dt, returning that userid; clsSql exposes the inherited ExecuteSql to other classes.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

using BewerbungAddin.Classes;

namespace BewerbungAddin
{
    public class SqlTest : SqlBase
    {
        string strConnectionString;

        public SqlTest(string ConnString) :
            base(ConnString)
        {
            strConnectionString = ConnString;
        }

        public bool Test(bool isNtUser, string userName, out string error, out int userId)
        {
            bool result = false;
            error = "";
            userId = 0;

            // An empty connection string returns false with no error text.
            if (strConnectionString.Length < 1)
                return false;

            try
            {
                int dbResult;
                // Windows users are matched against SQL Server's system_user on rows with isntuser
                // set; named users are matched by the @username parameter on rows with isntuser 0.
                // Both exclude web users.
                if (isNtUser)
                    dbResult = int.Parse(DbNull(ExecuteLookup("userid", "sec_login_dt", "iswebuser=0 and isntuser<>0 and login = system_user", false), "0"));
                else
                {
                    SqlParams.Clear();
                    SqlParams.Add("@username", userName.Trim(), SqlDbType.VarChar);
                    dbResult = int.Parse(DbNull(ExecuteLookup("userid", "sec_login_dt", "iswebuser=0 and isntuser=0 and login = @username", true), "0"));
                }

                // A userid of 0 or less, including the "0" fallback when no row is found, means
                // the user was not found.
                if (dbResult > 0)
                {
                    result = true;
                    userId = dbResult;
                }
                else
                    error = "Benutzer konnte in der Datenbank nicht gefunden werden. Bitte fügen Sie diesen in der Benutzerverwaltung hinzu!";
            }
            catch (Exception ex)
            {
                result = false;
                // Connection and query failures land here, with the message and stack trace
                // combined.
                error = ex.Message + Environment.NewLine + "Stacktrace: " + ex.StackTrace;
            }

            return result;
        }

    }

    public class clsSql : SqlBase
    {
        public clsSql(string connStr) :
            base(connStr)
        { }

        public DataTable Execute(string sql, Boolean useparameter) {
            return ExecuteSql(sql, useparameter);
        }
    }
}

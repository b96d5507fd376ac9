/*
 * Base class for data access against SQL Server, holding only a connection string and a lazily
 * created SqlParams collection. Each execute method opens its own SqlConnection, runs one command
 * and disposes both before returning. When the caller passes true for the parameter flag, the
 * contents of SqlParams are attached to that command, so a derived class fills SqlParams before
 * the call. The DbNull helpers turn database values into strings, and DbNullString turns a string
 * into an SQL literal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace BewerbungAddin
{
    public abstract class SqlBase
    {

        private SqlParams _sqlParams;
        private readonly string _connStr;

        protected string ConnString { get { return _connStr; } }
        /// <summary>
        /// Created on first access; every later access returns the same instance, so parameters
        /// added to it are shared by all following calls that use it.
        /// </summary>
        protected SqlParams SqlParams { get { return _sqlParams != null ? _sqlParams : (_sqlParams = new SqlParams()); } }


        public SqlBase(string connString)
        {
            _connStr = connString;
        }

        /// <summary>
        /// Method to execute an sql statement on an mssql database
        /// </summary>
        /// <param name="sql"></param>
        /// <returns>An integer equal the retrieved value of ExecuteNonQuery</returns>
        protected int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(sql, false);
        }

        protected int ExecuteNonQuery(string sql, Boolean useSqlParameter)
        {
            return ExecuteNonQuery(sql, useSqlParameter, CommandType.Text);
        }

        /// <summary>
        /// The shorter overloads end here with no parameters and CommandType.Text; the result is
        /// the number of rows affected that SqlCommand reports.
        /// </summary>
        protected int ExecuteNonQuery(string sql, Boolean useSqlParameter, CommandType commandType)
        {
            using (SqlConnection conn = new SqlConnection(_connStr))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.CommandType = commandType;
                    if (useSqlParameter)
                    {
                        // The parameters are copied into an array before being added to this
                        // command.
                        cmd.Parameters.AddRange(SqlParams.ToArray());
                    }

                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Check on Database for something
        /// </summary>
        /// <returns>The first value found, or null</returns>
        protected Object ExecuteLookup(String _value, String _from, String _where, Boolean useParams = false)
        {
            // ExecuteLookup("name", "t", "id=3") runs "Select top 1 name from t where id=3"; an
            // empty _where adds no clause, and a null _where throws because its Length is read.
            String sqlRun = "Select top 1 " + _value + " from " + _from;
            sqlRun += _where.Length == 0 ? "" : " where " + _where;
            return ExecuteScalar(sqlRun, useParams);
        }
        /// <summary>
        /// Check on Database for something
        /// </summary>
        /// <returns>The first column of the first row, or null</returns>
        protected Object ExecuteScalar(String sql, Boolean useParams = false)
        {
            using (SqlConnection conn = new SqlConnection(_connStr))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    if (useParams)
                    {
                        cmd.Parameters.AddRange(SqlParams.ToArray());
                    }

                    // ADO.NET returns null when the query yields no row and DBNull.Value when the
                    // first column of the first row is null.
                    return cmd.ExecuteScalar();
                }
            }
        }
        protected DataTable ExecuteSql(String sql, Boolean useSqlParameter)
        {
            using (SqlConnection conn = new SqlConnection(_connStr))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.CommandType = CommandType.Text;

                    if (useSqlParameter)
                    {
                        cmd.Parameters.AddRange(SqlParams.ToArray());
                    }

                    // The adapter fills the table from the already open connection, which the using
                    // closes.
                    DataTable dataTable = new DataTable();
                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                        adapter.Fill(dataTable);

                    return dataTable;
                }
            }
        }

        protected Int32 GetNewDataID(String table, String field)
        {
            // If the current maximum is 41 the result is 42; on an empty table MAX gives NULL,
            // which arrives as DBNull.Value and leads to 1 below.
            String sql = "SELECT MAX(" + field + ") + 1 FROM " + table;
            object lastID = ExecuteScalar(sql);
            if (lastID != DBNull.Value)
            {
                return Int32.Parse(lastID.ToString());
            }
            else
            {
                return 1;
            }
        }

        protected String DbNull(Object value)
        {
            return DbNull(value, null);
        }

        /// <summary>
        /// Null and DBNull.Value both give defaultValue, which the one-argument overload sets to
        /// null; any other value gives its ToString.
        /// </summary>
        protected String DbNull(Object value, String defaultValue)
        {
            if (value != null && value != System.DBNull.Value)
                return value.ToString();
            else
                return defaultValue;
        }
        protected String DbNullString(String value)
        {
            // Null or empty input gives the unquoted keyword NULL; otherwise single quotes are
            // doubled and the text wrapped in quotes, so it's becomes 'it''s'.
            if (value == null || value.Length == 0)
                return "NULL";
            else
                return "\'" + value.Replace("'", "''") + "\'";
        }
    }
}

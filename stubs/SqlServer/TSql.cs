/*
 * Rewrites T-SQL into SQLite's dialect with regular expressions rather than a parser, so a pattern
 * is also replaced inside string literals and comments. Any T-SQL not covered passes unchanged for
 * SQLite to accept or reject. Unlike SQL Server, convert to datetime parses with German culture,
 * and getdate() returns text in local time.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandin
{
    /// <summary>
    /// Turns the T-SQL that the add-in sends into SQLite's dialect: statements of a batch split at ';' or at a
    /// line that starts a new statement; top n, isnull, getdate(), convert(int|datetime|varchar(n), x),
    /// isnumeric, system_user and "select ... into #tmp" with #temp tables.
    /// </summary>
    public static class TSql
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly CultureInfo German = CultureInfo.GetCultureInfo("de-DE");

        public static List<string> Split(string batch)
        {
            return Regex.Split(batch, @";|\r?\n(?=\s*(?:select|insert|update|delete|create|drop)\b)", Options)
                .Where(statement => statement.Trim().Length > 0).ToList();
        }

        public static string Translate(string statement)
        {
            string sql = Regex.Replace(statement, @"\bisnull\s*\(", "ifnull(", Options);
            sql = Regex.Replace(sql, @"\bconvert\s*\(\s*int\s*,", "tsql_int(", Options);
            sql = Regex.Replace(sql, @"\bconvert\s*\(\s*datetime\s*,", "tsql_datetime(", Options);
            sql = Regex.Replace(sql, @"\bconvert\s*\(\s*n?varchar\s*\(\s*(\d+)\s*\)\s*,", "tsql_varchar($1,", Options);
            sql = Regex.Replace(sql, @"\bsystem_user\b(?!\s*\()", "system_user()", Options);
            sql = Regex.Replace(sql, @"#(\w+)", "\"#$1\"");
            Match into = Regex.Match(sql, @"^\s*select\s+(.*?)\binto\s+(""#\w+"")\s+(from\b.*)$", Options);
            if (into.Success)
                sql = "create temp table " + into.Groups[2] + " as select " + into.Groups[1] + into.Groups[3];
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", Options);
            if (top.Success)
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1];
            return sql;
        }

        public static void AddFunctions(SqliteConnection db, string login)
        {
            db.CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            db.CreateFunction("system_user", () => login);
            db.CreateFunction("isnumeric", (object value) => Number(value) != null ? 1 : 0);
            db.CreateFunction("tsql_int", (object value) => IsNull(value) ? null : (object)(long)(Number(value)
                ?? throw new FormatException("Conversion failed when converting the varchar value '" + value + "' to data type int.")));
            db.CreateFunction("tsql_varchar", (long length, object value) =>
            {
                string text = IsNull(value) ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
                return text != null && text.Length > length ? text.Substring(0, (int)length) : text;
            });
            db.CreateFunction("tsql_datetime", (object value) =>
            {
                if (IsNull(value))
                    return null;
                if (!DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), German, DateTimeStyles.None, out DateTime date))
                    throw new FormatException("Conversion failed when converting date and/or time from character string.");
                return date.ToString("yyyy-MM-dd HH:mm:ss.fff");
            });
        }

        public static void DropTempTables(SqliteConnection db)
        {
            var names = new List<string>();
            using (var command = db.CreateCommand())
            {
                command.CommandText = "select name from sqlite_temp_master where type = 'table'";
                using var reader = command.ExecuteReader();
                while (reader.Read())
                    names.Add(reader.GetString(0));
            }
            foreach (string name in names)
            {
                using var drop = db.CreateCommand();
                drop.CommandText = "drop table temp.\"" + name.Replace("\"", "\"\"") + "\"";
                drop.ExecuteNonQuery();
            }
        }

        private static bool IsNull(object value) => value == null || value == DBNull.Value;

        private static double? Number(object value)
        {
            if (value is long || value is double)
                return Convert.ToDouble(value);
            return value is string text && double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out double number) ? number : (double?)null;
        }
    }
}

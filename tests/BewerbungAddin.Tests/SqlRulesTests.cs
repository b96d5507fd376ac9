/*
 * Each test runs against a freshly built database, through the project's data classes: applicant
 * scoring, the posting filters, the next applicant number, creating an applicant, the connection
 * test and giving connections back. The constructor adds five applicants of client 1 to the seed.
 * Applicant 5 has the number "x1" and applicant 6 has "2.5", so neither is a whole number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BewerbungAddin.Classes;
using Xunit;

namespace BewerbungAddin.Tests
{
    /// <summary>The rules the jobs rest on, through the project's data classes against the SQL Server stand-in.</summary>
    public class SqlRulesTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so this runs before each test and no test
        /// sees another's changes.
        /// </summary>
        public SqlRulesTests()
        {
            Harness.CreateDatabase(Harness.Seed +
                "insert into bw values (2,'7',1,'Mustermann','Erika','erika@example.com',0),(3,'8',1,'Mustermann','Max','max@example.com',-1)," +
                "(4,'9',1,'Schmidt','Erika','erika@example.com',0),(5,'x1',1,'Mustermann','Erika','andere@example.com',0),(6,'2.5',1,'Weber','Eva','eva@example.com',0);");
        }

        /// <summary>The score of the applicants 1 to 6; -1 where the list leaves one out.</summary>
        private static double[] Scores(BewerberdatenList list)
        {
            // GetList is searched once for each id from 1 to 6; an applicant the list leaves out
            // gets -1.
            return Enumerable.Range(1, 6).Select(id => list.GetList().FirstOrDefault(b => b.BwId == id)?.PerSucheGefunden ?? -1).ToArray();
        }

        [Fact]
        public void ApplicantsAreScoredByEmailAndName()
        {
            // Email plus full name gives 1 (applicant 2). The same email under another last name
            // gives 0.66 (applicant 4). The same name with another email gives 0.33 (applicant 5).
            // Applicant 3 differs in first name and gets 0, and so does applicant 1 of client 2.
            Assert.Equal(new double[] { 0, 1, 0, 0.66, 0.33, 0 }, Scores(new BewerberdatenList(Harness.Connection, "Mustermann", "Erika", "erika@example.com", false)));
            // Applicants 2 and 4 share the email, so both score 1.
            Assert.Equal(new double[] { 0, 1, 0, 1, 0, 0 }, Scores(new BewerberdatenList(Harness.Connection, "", "", "erika@example.com", false)));
            // A last name alone gives 0.1 to all three applicants with that name: 2, 3 and 5.
            Assert.Equal(new double[] { 0, 0.1, 0.1, 0, 0.1, 0 }, Scores(new BewerberdatenList(Harness.Connection, "Mustermann", "", "", false)));
            // Without an email, last and first name together still give only 0.1, and applicant 3
            // drops out because the first name differs.
            Assert.Equal(new double[] { 0, 0.1, 0, 0, 0.1, 0 }, Scores(new BewerberdatenList(Harness.Connection, "Mustermann", "Erika", "", false)));
            // With the last argument true, only applicants scoring above zero stay in the list.
            Assert.Equal(new double[] { -1, 1, -1, 0.66, 0.33, -1 }, Scores(new BewerberdatenList(Harness.Connection, "Mustermann", "Erika", "erika@example.com", true)));
            // A first name alone scores nobody, and the list still holds every applicant.
            Assert.Equal(new double[] { 0, 0, 0, 0, 0, 0 }, Scores(new BewerberdatenList(Harness.Connection, "", "Erika", "", false)));

            // The sender's full name in one string must give the same scores as the split names
            // used above.
            var fromSender = new BewerberdatenList(Harness.Connection, "Erika Mustermann", "erika@example.com", false);
            Assert.Equal(new double[] { 0, 1, 0, 0.66, 0.33, 0 }, Scores(fromSender));
            // After reloading for client 2, the list holds only applicant 1.
            fromSender.LoadMdNr(2);
            Assert.Equal(new[] { 1 }, fromSender.GetList().Select(b => b.BwId));
            Assert.Equal(new double[] { -1, 1, -1, 0.66, 0.33, -1 }, Scores(new BewerberdatenList(Harness.Connection, "Erika Mustermann", "erika@example.com", true)));
        }

        [Fact]
        public void PostingsAreFilteredByActiveAndInactive()
        {
            var postings = new colAusschreibung(Harness.Connection);
            Func<bool, bool, int[]> load = (active, inactive) =>
            {
                postings.Load(1, active, inactive);
                return postings.GetList().Select(p => p.ID).ToArray();
            };
            // For client 1, posting 12 is open-ended, 13 ended in 2020 and 14 runs to 2099. The
            // list comes back in descending ID order.
            Assert.Equal(new[] { 14, 13, 12 }, load(true, true));
            // The case worker is nullable and comes back as stored, including 99, which is no
            // user.
            Assert.Equal(new int?[] { 99, null, 7 }, postings.GetList().Select(p => p.Sachbearbeiter));
            Assert.Equal(new[] { 14, 12 }, load(true, false));
            Assert.Equal(new[] { 13 }, load(false, true));
            Assert.Empty(load(false, false));
        }

        [Fact]
        public void NextApplicantNumberFollowsTheHighestWholeNumber()
        {
            var sql = new Sql(Harness.Connection);
            // The highest whole number is "9"; "x1" and "2.5" are not counted, so the next number
            // is 10.
            Assert.Equal(10, sql.GetNextBwNr());
            Assert.True(sql.CheckBwNrExists("9"));
            Assert.False(sql.CheckBwNrExists("10"));

            Harness.Sqlite("delete from bw where bwnr in ('5','7','8','9');");
            // Only "x1" and "2.5" remain and neither is a whole number, so numbering starts again
            // at 1.
            Assert.Equal(1, sql.GetNextBwNr());
        }

        [Fact]
        public void CreateBewerberWritesApplicantStatusAndApplication()
        {
            // The rows for option 324 and status 4 must exist before the first creation, which
            // writes status 4 into the application.
            Harness.Sqlite("insert into optionen_database_dt values (324,'1'); insert into sysIData_BW_Status values (4,1,1);");
            var sql = new Sql(Harness.Connection);
            int bwid = 0, bewerbid = 0;
            string message = "";
            DateTime received = DateTime.Now.AddDays(-1);
            Assert.True(sql.CreateBewerber("20", 1, "12", "Eva", "Neu", "eva.neu@example.com", false, 7, received, ref bwid, ref bewerbid, ref message));
            // The new applicant id follows the highest existing id, 6, and this is the first
            // application.
            Assert.Equal(new[] { 7, 1 }, new[] { bwid, bewerbid });
            Assert.Equal("7|20|1|Neu|Eva|eva.neu@example.com|0", Harness.Sqlite("select * from bw where bwid=7"));
            // The received time is stored as text in the format dd.MM.yyyy HH:mm:ss.
            Assert.Equal("1|7|" + received.ToString("dd.MM.yyyy HH:mm:ss") + "|1|1|1", Harness.Sqlite("select * from BW_StatusHist_IT"));
            Assert.Equal("7|1|1|" + received.ToString("dd.MM.yyyy") + "|1|2|12|0|1|9|1|7|4", Harness.Sqlite("select * from bw_bewerbung_it"));

            // A case worker who is no user, no posting and the recruiting option off leave their columns empty.
            Harness.Sqlite("update optionen_database_dt set wert='0';");
            // "NULL" is passed as text for the posting, and 99 as the case worker.
            Assert.True(sql.CreateBewerber("21", 2, "NULL", "Max", "Alt", "", true, 99, received, ref bwid, ref bewerbid, ref message));
            Assert.Equal("8|21|2|Alt|Max||-1", Harness.Sqlite("select * from bw where bwid=8"));
            // sqlite3 prints NULL columns as empty text between the separators.
            Assert.Equal("||", Harness.Sqlite("select Ausschreibung, sachbearbeiter, bwstatusid from bw_bewerbung_it where bwid=8"));

            // When the first step fails (here the next id passes the int range), no existing applicant is rolled back.
            Harness.Sqlite("insert into bw values (2147483647,'99',1,'Letzter','Lars','',-1);");
            bool created = true;
            // Dialogs closes whatever form the failing creation opens, so the call returns instead
            // of waiting on a modal box.
            Harness.Dialogs(() => created = sql.CreateBewerber("22", 1, "NULL", "Ida", "Neu", "", false, null, received, ref bwid, ref bewerbid, ref message), form => form.Close());
            Assert.False(created);
            // All nine ids are still present, including the row that forced the overflow.
            Assert.Equal("1|2|3|4|5|6|7|8|2147483647", Harness.Sqlite("select group_concat(bwid, '|') from (select bwid from bw order by bwid)"));
        }

        [Fact]
        public void ConnectionTestFindsTheLoginsUserAndNamesWhatFails()
        {
            Assert.True(new SqlTest(Harness.Connection).Test(false, "hr", out string error, out int userId));
            Assert.Equal(7, userId);
            Assert.False(new SqlTest(Harness.Connection).Test(false, "niemand", out error, out userId));
            Assert.StartsWith("Benutzer konnte in der Datenbank nicht gefunden werden.", error);
            // The name is compared as it is, not as a pattern that matches another login.
            Assert.False(new SqlTest(Harness.Connection).Test(false, "h_", out error, out userId));
            Assert.StartsWith("Benutzer konnte in der Datenbank nicht gefunden werden.", error);
            // A wrong password in the connection string makes the login itself fail.
            Assert.False(new SqlTest(Harness.Connection.Replace("hr-test", "falsch")).Test(false, "hr", out error, out userId));
            Assert.StartsWith("Login failed for user 'hr'.", error);
        }

        /// <summary>SqlBase's statements, called as the data classes call them.</summary>
        private class Statements : SqlBase
        {
            public Statements(string connection) : base(connection)
            {
            }

            /// <summary>
            /// These wrappers expose SqlBase's protected statements so the test can call them
            /// directly.
            /// </summary>
            public int NonQuery(string sql) => ExecuteNonQuery(sql);
            public object Scalar(string sql) => ExecuteScalar(sql);
            public DataTable Table(string sql) => ExecuteSql(sql, false);
        }

        [Fact]
        public void AFailedStatementGivesItsConnectionBack()
        {
            // With one connection in the pool, the next statement finds it free only when the failed one gave it back.
            var statements = new Statements(Harness.Connection + ";Max Pool Size=1");
            // Each statement names a missing column, one for each wrapper, so each one throws.
            foreach (Action failing in new Action[] { () => statements.NonQuery("update bw set nichtda=1"), () => statements.Scalar("select nichtda from bw"), () => statements.Table("select nichtda from bw") })
            {
                Assert.Throws<SqlException>(failing);
                // Six is the number of applicants created for every test. The count only succeeds
                // if the single pooled connection was released.
                Assert.Equal(6, Convert.ToInt32(statements.Scalar("select count(*) from bw")));
            }
        }
    }
}

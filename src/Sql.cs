/*
 * Works on the applicant tables bw, bw_bewerbung_it, BW_StatusHist_IT and BW_Dokumente: it splits
 * a sender's display name, numbers applicants, creates them and attaches files. Methods that bind
 * values clear the inherited SqlParams, add their parameters and pass true to ExecuteLookup or
 * ExecuteNonQuery; the others pass false and splice numbers into the SQL. CreateBewerber writes
 * three tables in sequence and, on failure, shows the error and deletes what it wrote for the new
 * bwid.
 */
using System;
using BewerbungAddin;
using System.Data.SqlClient;
using System.Data;
using System.Timers;
using System.Windows.Forms;
using BewerbungAddin.Classes;

using System.Security.Cryptography;

namespace BewerbungAddin
{
    class Sql : SqlBase
    {
        public string strGivenName = "";
        public string strEmail = "";
        public string strFirstName = "";
        public string strLastName = "";

        public Sql(string _SqlConnection) :
            base(_SqlConnection)
        {
        }

        public string Firstname
        {
            get { return strFirstName; }
        }

        public string LastName
        {
            get { return strLastName; }
        }

        public string GivenName
        {
            get
            {
                return strGivenName;
            }
            // A null value throws at Replace, before the try. Apostrophes are dropped and both
            // name parts are reset, so a value with neither comma nor space leaves them empty.
            set
            {
                // parse from remoteUserMail
                strGivenName = value.Replace("'", "").Trim();

                // Firstname and Lastname
                strFirstName = "";
                strLastName = "";

                try
                {
                    // "Schmidt, Anna" gives last name Schmidt and first name Anna; with several
                    // commas only the first two pieces are used.
                    if (strGivenName.Contains(","))
                    {
                        strFirstName = strGivenName.Split(',')[1].Trim();
                        strLastName = strGivenName.Split(',')[0].Trim();
                    }
                    else if (strGivenName.Contains(" "))
                    {
                        // "Anna Maria Schmidt" gives first name Anna and last name Schmidt; middle
                        // words are dropped.
                        string[] names = strGivenName.Split(' ');
                        strLastName = names[names.Length - 1];
                        strFirstName = names[0];
                    }
                }
                catch
                { }
            }
        }

        public string Email
        {
            get
            {
                return strEmail;
            }
            set
            {
                strEmail = value.Replace("'", "").Trim();
            }
        }

        /// <summary>
        /// Reads neuerdznr for the user with "1" as the DbNull fallback, and keeps 1 when parsing
        /// throws, so only a stored 0 turns auto numbering off.
        /// </summary>
        public bool CheckAutoNumbering(int userid)
        {
            int res = 1;
            try
            {
                res = int.Parse(DbNull(ExecuteLookup("neuerdznr", "Optionen_all_Users", "userid=" + userid, false), "1"));
            }
            catch
            { }

            return res != 0;
        }

        /// <summary>
        /// False for null; otherwise true only when the lookup on sec_user_dt returns a non-null
        /// value for that id.
        /// </summary>
        public bool CheckIfSachbearbeiterExists(int? Sachbearbeiter)
        {
            bool result = false;

            if (Sachbearbeiter.HasValue && ExecuteLookup("userid", "sec_user_dt", "userid=" + Sachbearbeiter.Value, false) != null)
                result = true;

            return result;
        }

        public int GetNextBwNr()
        {
            int result = 0;
            try
            {
                // Takes the highest purely numeric bwnr plus one. The LIKE filters drop strings
                // containing '.', ',', '+' or '-', which ISNUMERIC accepts but a convert to int
                // can reject. For example, "7", "12" and "A3" give 13, and no numeric bwnr at all
                // gives -1.
                result = int.Parse(DbNull(ExecuteLookup("isnull(max(convert(int, bwnr))+1,-1)", "bw", "isnumeric(bwnr)=1 and bwnr not like '%.%' and bwnr not like '%,%' and bwnr not like '%+%' and bwnr not like '%-%'", false), "-1"));
            }
            catch { result = -1; }

            // On -1 or an exception, counts up from 1 until it finds a number not yet stored in
            // bw.
            if (result < 0)
            {
                result = 1;

                // exists
                while ((int)ExecuteLookup("count(*)", "bw", "bwnr='" + result + "'", false) > 0)
                    result++;
            }

            return result;
        }

        /// <summary>
        /// Strips apostrophes, trims and cuts to 10 characters, so " O'Brien-12345 " becomes
        /// "OBrien-123"; CheckBwNrExists and CreateBewerber both use it, so they compare the same
        /// value.
        /// </summary>
        private string ParseBwNr(string bwnr)
        {
            string strBwNr = bwnr.Replace("'", "").Trim();
            if (strBwNr.Length > 10)
                strBwNr = strBwNr.Substring(0, 10);

            return strBwNr;
        }

        public bool CheckBwNrExists(string bwnr)
        {
            SqlParams.Clear();
            SqlParams.Add("@nr", ParseBwNr(bwnr), SqlDbType.VarChar);

            return ((int)ExecuteLookup("count(*)", "bw", "bwnr=@nr", true) > 0);
        }

        /// <summary>
        /// BwID and bewerbid are reset to 0 and filled as the ids are chosen. ErrorString is set
        /// before each step so the catch can report the step that failed. Returns true only if
        /// every statement ran.
        /// </summary>
        public bool CreateBewerber(string bwnr, int p_mdnr, string p_ausschreibung, string p_strFirstName, string p_strLastName, string p_strEmail, bool p_blnMale, int? sachbearbeiter, DateTime creationDatetime, ref int BwID, ref int bewerbid, ref string ErrorString)
        {
            string strSql;
            bool result = false;

            BwID = 0;
            bewerbid = 0;

            string strBwNr = ParseBwNr(bwnr);

            ErrorString = "";
            try
            {
                // BwID
                ErrorString = "Fehler bei Select 1 (";
                // The new bwid is max+1, or 0 on an empty bw; the new bewerbid is max+1 of
                // bw_bewerbung_it, or 1 when that table is empty.
                strSql = @"select isnull((select max(bwid)+1 from bw),0)";
                DataTable res = ExecuteSql(strSql, false);
                BwID = int.Parse(DbNull(res.Rows[0][0], "0"));

                // BewerbID
                ErrorString = "Fehler bei Select 2 (";
                strSql = @"select isnull((select max(bewerbid)+1 from bw_bewerbung_it),1)";
                res = ExecuteSql(strSql, false);
                bewerbid = int.Parse(DbNull(res.Rows[0][0], "0"));

                // BW
                ErrorString = "Fehler bei Insert 1 (";
                // Names and email go in as parameters and are converted to varchar 30, 20 and 100
                // in SQL; mann stores -1 for male and 0 otherwise.
                strSql = @"insert into bw (bwid, bwnr, mdnr, nachname, vorname, email, mann) " +
                    "values (" + BwID + ", @nr, " + p_mdnr + ", convert(varchar(30), @name), convert(varchar(20), @vorname), convert(varchar(100), @email), " + (p_blnMale ? "-1" : "0") + ")";

                SqlParams.Clear();
                SqlParams.Add("@name", p_strLastName.Replace("'", "").Trim(), SqlDbType.VarChar);
                SqlParams.Add("@vorname", p_strFirstName.Replace("'", "").Trim(), SqlDbType.VarChar);
                SqlParams.Add("@email", p_strEmail.Replace("'", "").Trim(), SqlDbType.VarChar);
                SqlParams.Add("@nr", strBwNr, SqlDbType.VarChar);

                ExecuteNonQuery(strSql, true);

                // StatusHist
                ErrorString = "Fehler bei Insert 2 (";
                // A creation time more than a year old or more than ten days ahead is replaced by
                // now; for example, a mail dated two years back is stored with the current time.
                DateTime creadate = (creationDatetime < DateTime.Now.AddYears(-1) || (creationDatetime > DateTime.Now.AddDays(10)) ? DateTime.Now : creationDatetime);
                // The history row is inserted with bewerbid NULL; the update further down fills it
                // once the application row exists.
                strSql = "insert into BW_StatusHist_IT (hist_id, bwid, statusdat, mdnr, status, bewerbid) " +
                    "select isnull((select max(hist_id)+1 from BW_StatusHist_IT),1), " + BwID + ", '" + string.Format("{0:dd.MM.yyyy HH:mm:ss}", creadate) + "', " + p_mdnr + ", 1, NULL";

                ExecuteNonQuery(strSql);

                // insert into Bewerbung
                ErrorString = "Fehler bei Insert 3 (";

                int? statusId = GetNewStatusID();
                int ausschreibungId;

                // statushistid takes the current max hist_id. Ausschreibung is stored only if
                // p_ausschreibung parses as an int, and the Sachbearbeiter only if it exists in
                // sec_user_dt; otherwise each is null.
                strSql = "insert into bw_bewerbung_it " +
                            "(bwid, bewerbid, mdnr, abper, status, Bewerbungsart, Ausschreibung, tarif, AusschreibungMdnr, kontakt, statushistid, sachbearbeiter, bwstatusid)" +
                            " select " + BwID + ", " + bewerbid + ", " + p_mdnr + ", '" + string.Format("{0:dd.MM.yyyy}", creadate) + "', 1, 2, " + (int.TryParse(p_ausschreibung, out ausschreibungId) ? ausschreibungId.ToString() : "null") + ", 0, " + p_mdnr + ", 9, isnull((select max(hist_id) from BW_StatusHist_IT),1), " +
                            (CheckIfSachbearbeiterExists(sachbearbeiter) ? sachbearbeiter.Value.ToString() : "null") + ", " + (statusId.HasValue ? statusId.Value.ToString() :
                            "null");

                ExecuteNonQuery(strSql, false);

                // When recruiting is enabled, its state id replaces the bwstatusid just written
                // from GetNewStatusID.
                RecruitmentSettings recruitmentSettings = new RecruitmentSettings(ConnString);
                if (recruitmentSettings.RecruitingEnabled)
                {
                    ErrorString = "Fehler bei Insert 3 A (";
                    strSql = "update bw_bewerbung_it set bwstatusid=" + recruitmentSettings.RecruitingStateId + " where bwid=" + BwID + " and bewerbid=" + bewerbid;

                    SqlParams.Clear();
                    ExecuteNonQuery(strSql, false);
                }

                // UpdateStatusHist
                ErrorString = "Fehler bei Update 1 (";
                // Links only the newest history row, and only while its bewerbid is still null.
                strSql = "Update BW_StatusHist_IT set bewerbid=" + bewerbid + " where hist_id=(select max(hist_id) from BW_StatusHist_IT) and bewerbid is null";
                ExecuteNonQuery(strSql);

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                Config.ShowError(ErrorString, ex);

                // Rollback
                try
                {
                    // Deletes the rows for this bwid from all three tables, but only when BwID is
                    // above 0; failures here are swallowed after the error has been shown.
                    if (BwID > 0)
                    {
                        ExecuteSql("Delete from bw where bwid=" + BwID, false);
                        ExecuteSql("Delete from bw_bewerbung_it where bwid=" + BwID, false);
                        ExecuteSql("Delete from BW_StatusHist_IT where bwid=" + BwID, false);
                    }

                }
                catch
                { }
            }

            return result;
        }

        /// <summary>
        /// Returns the status flagged eingang only when option 324 holds something other than "0";
        /// otherwise returns null, which CreateBewerber writes as a null bwstatusid.
        /// </summary>
        private int? GetNewStatusID()
        {
            int? result = null;

            object dbResultActiveState = ExecuteLookup("ISNULL(wert, '0')", "Optionen_Database_DT", "OptionID=324", false);
            if (dbResultActiveState != null && dbResultActiveState.ToString() != "0")
            {
                object dbResult = ExecuteLookup("bwstatusid", "sysidata_bw_status", "eingang<>0", false);
                if (dbResult != null)
                {
                    result = Convert.ToInt32(dbResult.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false instead of throwing on any failure.
        /// </summary>
        public bool SetBewerberEmail(int BwID, string p_strEmail)
        {
            bool result = false;
            try
            {
                SqlParams.Clear();
                SqlParams.Add("@email", p_strEmail.Replace("'", "").Trim(), SqlDbType.VarChar);
                ExecuteNonQuery("update bw set email=convert(varchar(100), @email) where bwid=" + BwID, true);

                result = true;
            }
            catch
            { }

            return result;
        }

        /// <summary>
        /// Reads the whole file into memory and stores it as an image parameter along with the
        /// cleaned name, comment and title. displayWeb maps to 1 or 0 in AuswahlBewertung, and
        /// noole is always 1. Any failure, including a missing file, shows an error naming the file
        /// and returns false.
        /// </summary>
        public bool BewerberAttachFile(int bwid, int mdnr, string pathFilename, int dokType, string dbFileName, string dbComment, bool displayWeb, string docTitle)
        {
            try
            {
                byte[] content = System.IO.File.ReadAllBytes(pathFilename);

                String sqlText = "Insert into BW_Dokumente (bwid, mdnr, datum, dokument, beschreibung, dokgrupp, dateiname, noole, AuswahlBewertung, DokumentTitel) " +
                    "values( " + bwid + "," + mdnr + ", getdate(), @parDok, @comment, "+dokType+", @filename, 1, "+(displayWeb ? "1" : "0")+", @docTitle)";

                SqlParams.Clear();
                SqlParams.Add("@filename", dbFileName.Replace("'", "").Trim(), System.Data.SqlDbType.Text);
                SqlParams.Add("@comment", dbComment.Replace("'", "").Trim(), System.Data.SqlDbType.Text);
                SqlParams.Add("@docTitle", docTitle.Replace("'", "").Trim(), System.Data.SqlDbType.Text);

                SqlParams.Add("parDok", content, SqlDbType.Image, content.Length);

                ExecuteNonQuery(sqlText, true);

                return true;
            }
            catch (Exception ex)
            {
                Config.ShowError("Die Datei \"" + dbFileName + "\" konnte nicht hinzufügt werden.", ex);
                return false;
            }
        }
    }
}

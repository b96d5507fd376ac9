/*
 * Loads the entries of the suche table for one mdnr into a BindingList of clsAusschreibung objects
 * and hands out that list. Load clears the list, builds a query whose date filter depends on two
 * flags, runs it through ExecuteSql from SqlBase and turns each row into an object by column
 * position. GetList returns the same list instance on every call, so anything bound to it sees
 * each reload.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace BewerbungAddin.Classes
{
    public class colAusschreibung : SqlBase
    {
        private System.ComponentModel.BindingList<clsAusschreibung> _lstAusschreibungen = new System.ComponentModel.BindingList<clsAusschreibung>();

        public colAusschreibung(string connString)
            : base(connString)
        {
 
        }

        public System.ComponentModel.BindingList<clsAusschreibung> GetList()
        {
            return _lstAusschreibungen;
        }

        public void Load(int _mdnr, Boolean _aktive, Boolean _inaktive)
        {
            // The clear happens before the try, so if a later step throws, the list keeps only the
            // rows added before the failure.
            _lstAusschreibungen.Clear();
            try

            {
                    // Columns are read below by index (0 mdnr, 1 auftrnr, 2 status, 3 bezeichnung,
                    // 4 beginn, 5 ende, 6 auftr_code, 7 sachbearbeiter), so changing their order
                    // here breaks the mapping; a null auftr_code comes back as an empty string.
                    String sSQL = @"select mdnr, auftrnr, status, bezeichnung, beginn, ende, isnull(auftr_code,''), sachbearbeiter " +
                        @" from suche " +
                        @" Where mdnr=" + _mdnr + " ";
                    // Active only keeps rows with no end or an end today or later, inactive only
                    // keeps rows whose end has passed, both flags add no filter, and neither flag
                    // adds 1=0 so no rows return; with aktive=true and inaktive=false, an entry
                    // that ended yesterday is left out.
                    if ((_aktive == true) && (_inaktive != true))
                    {
                        sSQL = sSQL + @" and ((ende is null) or (convert(datetime, ende) >=getdate())) ";
                    }
                    else if((_aktive != true ) && (_inaktive == true ))
                    {
                        sSQL = sSQL + @" and ((not ende is null) and (convert(datetime, ende) <getdate())) ";
                    }
                    else if ((_aktive == true) && (_inaktive == true))
                    {
                        sSQL = sSQL + @"  ";
                    }
                    else
                    {
                        sSQL = sSQL + @" and 1=0 ";
                    }

                    sSQL = sSQL + " order by bezeichnung";


                DataTable dt = ExecuteSql(sSQL, false);
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        DateTime dtStart;
                        // A null or unparsable start falls back to the current time; the end below
                        // does the same, so an open-ended entry gets DateTime.Now as its DateTo.
                        if (!DateTime.TryParse(DbNull(dr[4], ""), out dtStart))
                            dtStart = DateTime.Now;

                        DateTime dtEnd;
                        if (!DateTime.TryParse(DbNull(dr[5], ""), out dtEnd))
                            dtEnd = DateTime.Now;

                        int? owner = null;
                        // A null sachbearbeiter maps to the "-1" default and leaves owner null; a
                        // stored value of -1 is also treated as no owner.
                        if (DbNull(dr[7], "-1") != "-1")
                            owner = int.Parse(DbNull(dr[7], "-1"));

                        // The id comes from auftrnr and mdnr from column 0, which has no null
                        // default, while a null title becomes "keine Bezeichnung".
                        clsAusschreibung obj = new clsAusschreibung(int.Parse(DbNull(dr[1], "0")), int.Parse(dr[0].ToString()),
                                int.Parse(DbNull(dr[2], "0")), DbNull(dr[3], "keine Bezeichnung"), DbNull(dr[6], ""),
                                dtStart, dtEnd, owner);

                        _lstAusschreibungen.Add(obj);
                    }
                }
            }
            catch 
            { 
            }
        }
    }

    public class clsAusschreibung
    {
        public clsAusschreibung(int id, int mdnr, int status, string title, string nummer, DateTime from, DateTime to, int? sachbearbeiter)
        {
            ID = id;
            MDNr = mdnr;
            Status = status;
            Nummer = nummer;
            DateFrom = from;
            Title = title;
            DateTo = to;
            Sachbearbeiter = sachbearbeiter;
        }

        public int ID { get; set; }
        public int MDNr { get; set; }
        public int Status { get; set; }
        public string Title { get; set; }
        public string Nummer { get; set; }
        public DateTime DateTo { get; set; }
        public DateTime DateFrom { get; set; }
        public int? Sachbearbeiter { get; set; }
    }
}

/*
 * Reads the clients of Mandant_OV with mdnr above 0, in mdnr order, into a list once when
 * constructed, and exposes that list through GetList.
 */
using BewerbungAddin.Classes;
using System.Collections.Generic;
using System.Linq;

namespace BewerbungAddin.Classes
{
    class colMandant : SqlBase
    {
        clsSql sql;

        List<clsMandant> _lstMandanten = new List<clsMandant>();

        public colMandant(string connString) :
            base(connString)
        {
            sql = new clsSql(connString);
            RefreshMandants();
        }

        private void RefreshMandants()
        {
            _lstMandanten.Clear();

            string strSql;

            try
            {
                strSql = "Select mdnr, Firmakurz, Sitz from Mandant_OV where mdnr > 0 order by mdnr";

                System.Data.DataTable dbResult = ExecuteSql(strSql, false);

                if (dbResult != null)
                {
                    foreach (System.Data.DataRow dr in dbResult.Rows)
                    {
                        clsMandant c = new clsMandant();
                        // Columns are read by position: 0 is mdnr, 1 is Firmakurz, 2 is Sitz. A
                        // non-numeric mdnr throws, and the empty catch ends the load with the rows
                        // read so far.
                        c.Mandant = DbNull(dr[1], "");
                        c.MDNr = int.Parse(DbNull(dr[0], "0"));
                        c.Sitz = DbNull(dr[2], "");

                        _lstMandanten.Add(c);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Returns the same list instance each time, so changes by a caller persist.
        /// </summary>
        public List<clsMandant> GetList()
        {
            return _lstMandanten;
        }
    }

    /// <summary>
    /// One row of Mandant_OV: Mandant holds Firmakurz and MDNr holds the client number.
    /// </summary>
    public class clsMandant
    {
        public string Mandant { get; set; }
        public int MDNr { get; set; }
        public string Sitz { get; set; }
    }
}

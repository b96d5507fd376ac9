/*
 * Loads the document groups from sysIData_DokumentGruppen once, in the constructor, into an
 * in-memory list that GetList hands out; nothing shown reloads it later.
 */
using BewerbungAddin.Classes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BewerbungAddin.Classes
{
    class colDokumentengruppe : SqlBase
    {
        List<clsDokumentengruppe> _lstDokumentengruppen = new List<clsDokumentengruppe>();

        public colDokumentengruppe(string connString) :
            base(connString)
        {
            RefreshDocumentGroups();
        }

        private void RefreshDocumentGroups()
        {
            _lstDokumentengruppen.Clear();

            string strSql;

            try
            {
                // Ids 0 and 1001 are left out, and rows come sorted by group name.
                strSql = "select dokgruppid, dokumentengruppen from sysIData_DokumentGruppen where dokgruppid<>0 and dokgruppid<>1001 order by dokumentengruppen";

                System.Data.DataTable dbResult = ExecuteSql(strSql, false);

                if (dbResult != null)
                {
                    foreach (System.Data.DataRow dr in dbResult.Rows)
                    {
                        clsDokumentengruppe c = new clsDokumentengruppe();
                        // DbNull is given "0" and "" as fallbacks; a failing row ends the load
                        // through the empty catch, leaving the rows added before it.
                        c.ID = int.Parse(DbNull(dr[0], "0"));
                        c.Name = DbNull(dr[1], "");

                        _lstDokumentengruppen.Add(c);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller's changes show up in later calls.
        /// </summary>
        public List<clsDokumentengruppe> GetList()
        {
            return _lstDokumentengruppen;
        }
    }

    class clsDokumentengruppe
    {
        public Int32 ID;
        public string Name = "";
    }
}

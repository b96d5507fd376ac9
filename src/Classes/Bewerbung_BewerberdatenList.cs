/*
 * Loads applicant rows from table bw into a BindingList, scoring each row by how well it matches a
 * name and email taken from a mail. Each constructor normalizes its search values and loads at
 * once, and LoadMdNr reloads with an extra MDNr filter. Load builds one SQL batch that writes rows
 * plus a score column into a temp table, then selects them again, optionally without zero scores,
 * sorted by score and name. Each result row becomes a Bewerberdaten, with the score turned into a
 * fraction.
 */
using System;
using System.Linq;
using System.Data;

namespace BewerbungAddin.Classes
{
     /// <summary>
     /// The list is filled by the constructors and by LoadMdNr; no separate load call is needed.
     /// </summary>
     public class BewerberdatenList : SqlBase
     {
         /// <summary>
         /// When true, the second select drops rows whose score is 0.
         /// </summary>
         private bool _onlyPossible = false;

         /// <summary>
         /// MDNr filter; Init sets it to -1, which means no filter.
         /// </summary>
         public int LastMdNr { get; private set; }

         /// <summary>
         /// GetList hands out this same instance, and Load refills it in place, so bound controls
         /// see Clear and Add without rebinding.
         /// </summary>
         public readonly System.ComponentModel.BindingList<Bewerberdaten> _lstBewerberdaten =
                     new System.ComponentModel.BindingList<Bewerberdaten>();

         private string _firstname = "";
         private string _lastname = "";
         private string _email = "";

         /// <summary>
         /// gets the binding list
         /// </summary>
         /// <returns></returns>
         public System.ComponentModel.BindingList<Bewerberdaten> GetList()
         {
             return _lstBewerberdaten;
         }

         public BewerberdatenList(string connString, string lastname, string firstname, string givenEmail, bool onlyPossible)
             : base(connString)
         {
             Init(lastname, firstname, givenEmail, onlyPossible);
         }

         /// <summary>
         /// Splits a display name. "Doe, Jane" gives last name Doe and first name Jane; text
         /// without a comma or space becomes the last name, and its apostrophes are stripped later
         /// in Init.
         /// </summary>
         public BewerberdatenList(string connString, string givenName, string givenEmail, bool onlyPossible)
             : base(connString)
         {
             string lastName = givenName;
             string firstName = "";
             string s = givenName.Replace("'", "").Trim();
             if (s.Contains(","))
             {
                 firstName = s.Split(new[] {','})[1].Trim();
                 lastName = s.Split(new[] {','})[0].Trim();
             }
             else if (s.Contains(" "))
             {
                 // The first token becomes the first name and the last token the last name, so
                 // "Jane Ann Doe" gives Jane and Doe and drops Ann.
                 string[] tmpParts = s.Split(new[] {' '});

                 lastName = tmpParts[tmpParts.Length-1];
                 firstName = tmpParts[0];
             }

             Init(lastName, firstName, givenEmail, onlyPossible);
         }

         void Init(string lastname, string firstname, string email, bool onlyPossible)
         {
             _firstname = firstname.Replace("'", "").Trim();
             _lastname = lastname.Replace("'", "").Trim();
             _email = email.Replace("'", "").Trim();
             _onlyPossible = onlyPossible;
             LastMdNr = -1;
             Load();
         }

         /// <summary>
         /// Keeps the search values from Init and only adds the MDNr filter before reloading.
         /// </summary>
         public void LoadMdNr(int mdnr)
         {
             LastMdNr = mdnr;
             Load();
         }


         /// <summary>
         /// Loads the applicant list from the database.
         /// </summary>
         void Load()
         {
             // Set to true only when the three parameters are added, and passed to ExecuteSql with
             // the query.
             bool hasSearchValues = false;

             // The list is cleared before any query runs and the catch swallows every exception,
             // so a failure leaves it empty or partly filled.
             try
             {
                 // clear existing list
                 // need to clear it, because maybe child data has changed..
                 _lstBewerberdaten.Clear();

                 string sql =
                     "select bw.MDNr, nachname, vorname, bw.email, bwid, bwnr, ";

                 SqlParams.Clear();
                 // A first name alone does not start a search; the score is then the constant 0.
                 if (_email.Length > 0 || _lastname.Length > 0 )
                 {
                     // The values carry no wildcards, so LIKE compares them exactly unless they
                     // themselves contain % or _.
                     SqlParams.Add("@email", _email, SqlDbType.VarChar);
                     SqlParams.Add("@vorname", _firstname, SqlDbType.VarChar);
                     SqlParams.Add("@nachname", _lastname, SqlDbType.VarChar);
                     hasSearchValues = true;
                     
                     // All three values given: email and name together score 100, email alone 66,
                     // name alone 33, anything else 0.
                     if (_email.Length > 0 && _firstname.Length > 0 && _lastname.Length > 0)
                     {
                         sql += " case when ((email like @email) and ((vorname like @vorname) and (nachname like @nachname))) then 100 else " +
                                " \tcase when (email like @email) " +
                                " \tthen 66 else " +
                                " \t\tcase when ((vorname like @vorname) and (nachname like @nachname)) " +
                                "\t\tthen 33 else " +
                                " \t\t0 " +
                                "\t\tend " +
                                "\tend  end ";
                     }
                     else if (_email.Length > 0 && _firstname.Length < 1 && _lastname.Length < 1)
                     {
                         // Email only: a matching email scores 100, anything else 0.
                         sql += " case when ((email like @email)) then 100 else 0 end ";
                     }
                     else
                     {
                         // ORs the given criteria and scores a match 10. A first name without a
                         // last name adds no name condition, so email plus first name scores on
                         // the email alone.
                         int i = 0;

                         sql += " case when (";

                         if (_email.Length > 0)
                         {
                             sql += "(email like @email)";
                             i++;
                         }

                         if (_firstname.Length > 0 && _lastname.Length > 0)
                         {
                             if (i > 0) sql += " or ";

                             sql += " ((vorname like @vorname) and (nachname like @nachname))";
                             i++;
                         }
                         else if (_lastname.Length > 0)
                         {
                             if (i > 0) sql += " or ";

                             sql += " ((nachname like @nachname))";
                         }
                         sql += ") then 10 else 0 end ";
                     }
                 }
                 else
                 {
                     sql += " 0 ";
                 }

                 // Rows go into temp table #tmp, and the second select in the same batch reads
                 // them back, filters them and sorts them.
                 sql += " as suchmuster into #tmp " ;

                 sql += " from bw " +
                        " where 1=1 ";
                 
                 // Added only after LoadMdNr has set a value of 0 or more.
                 sql += (LastMdNr < 0) ? "" : " AND mdnr=" + LastMdNr;

                 sql += " order by suchmuster desc, nachname, vorname" + Environment.NewLine;

                 // select data
                 sql += "Select * from #tmp ";

                 if (_onlyPossible)
                 {
                     sql += " where suchmuster<>0 ";
                 }

                 sql += " order by suchmuster desc, nachname, vorname";

                 // fill list
                 DataTable table = ExecuteSql(sql, hasSearchValues);
                 
                 if (table != null)
                 {
                     int i = 0;
                     foreach (DataRow row in table.Rows)
                     {
                         // Column positions follow the select: 0 MDNr, 1 nachname, 2 vorname, 3
                         // email, 4 bwid, 5 bwnr. The score is divided by 100, so 66 becomes 0.66
                         // and 10 becomes 0.1; the row counter i becomes ID.
                         Bewerberdaten l = new Bewerberdaten(
                             i,
                             int.Parse(DbNull(row[0], "0")),
                             int.Parse(DbNull(row[4], "0")),
                             DbNull(row[5], ""),
                             DbNull(row[2], ""),
                             DbNull(row[1], ""),
                             DbNull(row[3], ""),
                             "",
                             double.Parse(DbNull(row["suchmuster"], "0"))/100.0d);

                         _lstBewerberdaten.Add(l);

                         i++;
                     }
                 }
             }
             catch
             {
             }
         }
     }


     /// <summary>
     /// One result row. ID is its position in the sorted result, not a database key, and Load
     /// always passes "" for Ausschreibung.
     /// </summary>
     public class Bewerberdaten
     {
         public Bewerberdaten(int id, int mdnr, int bwid, string bwnr,string vorname, string nachname, string email, string ausschreibung, double perSucheGefunden)
         {
             ID = id;
             MdNr = mdnr;
             BwId = bwid;
             BwNr = bwnr;
             Vorname = vorname;
             Nachname = nachname;
             EMail = email;
             Ausschreibung = ausschreibung;
             PerSucheGefunden = perSucheGefunden;
         }

         public string EMail { get; set; }
         public string Nachname { get; set; }
         /// <summary>
         /// Formatted as last name, comma, first name, for example "Doe, Jane".
         /// </summary>
         public string NameKomplett { get { return Nachname + ", " +Vorname;} }
         public string Vorname { get; set; }
         public int BwId { get; set; }
         public int MdNr { get; set; }
         public string Ausschreibung { get; set; }
         public string BwNr { get; set; }
         public double PerSucheGefunden { get; set; }

         public int ID { get; set; }
     }

     
}

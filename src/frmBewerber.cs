/*
 * Takes one Outlook mail and either creates a new applicant from its sender or updates the email
 * of an existing applicant, then stores the mail text and the chosen attachments for that
 * applicant. The constructor reads sender name, address and creation time, with each step wrapped
 * in TryCatch so that failures are collected in Errors rather than stopping the dialog.
 * RefreshDatabaseDependencies builds the applicant list and the posting, document group and client
 * collections. frmBewerber_Shown binds them, and RefreshAll fills the grids. grdMD points at the
 * client grid of the active tab, and RefreshAll and btnOK_Click compare it by reference to choose
 * between the new-applicant path and the existing-applicant path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BewerbungAddin.Classes;
using Janus.Windows.GridEX;

namespace BewerbungAddin
{
    /// <summary>
    /// Dialog zum anlegen eines Neuen Bewerbers oder Aktualisieren eines alten Bewerbers
    /// </summary>
	public partial class frmBewerber : Form
	{
        #region Variablen und Konstruktor
        /// <summary>
        /// Holds the sender-derived Email and GivenName plus the parsed LastName and Firstname, and
        /// runs the applicant lookups and writes; btnConfig_Click swaps in a new instance that
        /// keeps Email and GivenName.
        /// </summary>
        private Sql data;
		private Outlook.MailItem m_Mail;
		/// <summary>
		/// Refers to either grdMandant or grdMandantOld, never a separate grid;
		/// TabApplicants_SelectedIndexChanged switches it, and reference comparisons against
		/// grdMandant decide which tab's logic runs.
		/// </summary>
		private GridEX grdMD = null;
        /// <summary>
        /// Creation time of the mail, or the time the dialog was built if reading it fails; passed
        /// to CreateBewerber as the applicant's date.
        /// </summary>
        private DateTime MailDatum;

        /// <summary>
        /// Applicant list shown on the existing-applicant tab; its LastMdNr lets RefreshBewerber
        /// skip reloading when the same client is still selected.
        /// </summary>
        private BewerberdatenList _bw;
        private colAusschreibung colAusschreibungen;
        private colDokumentengruppe colDokumente;
        private colMandant colMandanten;

        /// <summary>
        /// These three track the new-applicant text boxes through their TextChanged handlers and
        /// serve as the search terms when RefreshDatabaseDependencies(true) rebuilds the lists.
        /// </summary>
        private string BewerberName = "";
        private string BewerberEMail = "";
        private string BewerberVorname = "";

        /// <summary>
        /// Collects one text per failed TryCatch step; btnError becomes visible at the end of the
        /// constructor only if this list is non-empty.
        /// </summary>
        private List<string> Errors;
        
        public frmBewerber(Outlook.MailItem _MailItem)
		{
			InitializeComponent();
            
            data = new Sql(Config.SqlConnection);
			m_Mail = _MailItem;
			grdMD = grdMandant;
            
			// Auswertung der empfangenen Email
            Errors = new List<string>();
            // The settings button is offered only when the current configuration targets Standard.
            btnConfig.Visible = Config.CurrentConfig.Target == TargetConfiguration.Standard;

            btnError.Visible = false;
            // btnError gets its click handler here, since the designer does not wire one.
            btnError.Click += new EventHandler(btnError_Click);
            // If the sender name cannot be read, both values are set to empty strings so later
            // steps never see an unset name.
            if (!TryCatch("Erkenne Sendernamen", () => {                
			    data.GivenName = m_Mail.SenderName;
                BewerberName = m_Mail.SenderName;
            }))
            {
                data.GivenName = "";
                BewerberName = "";
            }

            // The sender address is read through a Redemption SafeMailItem; an address containing
            // "/o=" in any letter case is replaced by the sender name. If anything in this block
            // throws, the fallback below uses the sender name as the email instead.
            if(!TryCatch("Redemption Zugriff", () =>{
                var r = new Redemption.SafeMailItem();
	            r.Item = _MailItem;

                string email = r.SenderEmailAddress ?? "";
                if (email.ToLower().Contains("/o="))
                {
                    email = r.SenderName;
                }
                data.Email = email.Trim();
                BewerberEMail = email.Trim();
            })) TryCatch("Sendernamen einzeln setzen", () =>
            {
                
                // A null sender name becomes an empty string, so data.Email.Length in
                // TabApplicants_SelectedIndexChanged can be read.
                data.Email = _MailItem.SenderName ?? "";
                BewerberEMail = data.Email;
            });

            // A failed read of the creation time falls back to the current time.
            if (!TryCatch("Datum Uhrzeit", () => {
                MailDatum = _MailItem.CreationTime;
            }))
            {
                MailDatum = DateTime.Now;
            }

            TryCatch("Autonumbering", () => {
                string error;
                int userId;
                // Any exception from the connection test, the autonumbering check or GetNextBwNr
                // is recorded in Errors and leaves txtNr as it was.
                SqlTest t = new SqlTest(Config.SqlConnection);
                // The next applicant number is only prefilled when the connection test finds the
                // user and autonumbering is on for that user. Otherwise txtNr stays empty and
                // must be typed in.
                if (t.Test(Config.CurrentConfig.NtAuth, Config.CurrentConfig.Username, out error, out userId)) 
                {
                    /* check if autonumbering value is activated */
                    if (data.CheckAutoNumbering(userId)) 
                    {
                        txtNr.Text = data.GetNextBwNr().ToString();
                    }
				}
            });

            // Daten anzeigen
            TryCatch("Setze Daten", () => {
                // Assigning these texts raises the TextChanged handlers wired in
                // InitializeComponent whenever the value differs, so each assignment updates the
                // matching search field and reruns RefreshDatabaseDependencies(true).
                txtNewEmail.Text = data.Email;
                txtNewName.Text = data.LastName;
                txtNewFirstName.Text = data.Firstname;
            });

            //Error Button refreshen
            btnError.Visible = Errors.Any();
            /* refresh form objects if data is retrived */
            RefreshDatabaseDependencies(false);
		}

        #endregion

        
		#region Datenbackend Refresh
        /// <summary>
        /// Shows every collected error in one message box, one entry per line.
        /// </summary>
        private void btnError_Click(object sender, EventArgs e)
       {
            MessageBox.Show(String.Join(Environment.NewLine,Errors),"Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
       }

        /// <summary>
        /// Runs the action and returns true if it completes; on an exception it appends "name -
        /// message" plus at most the first 100 characters of the stack trace, then returns false.
        /// For example, a 250-character trace contributes only its first 100 characters.
        /// </summary>
        private bool TryCatch(string name, Action exec)
        {
            try
            {
                exec();
                return true;
            }
            catch (Exception exception)
            {
                Errors.Add(name + " - " + exception.Message + Environment.NewLine + (exception.StackTrace.Length > 100 ? exception.StackTrace.Substring(0, 100) : exception.StackTrace));
            }
            return false;
        }
        /// <summary>
        /// With refresh true, _bw is built from name, first name and email with a false flag, and a
        /// second list is built with a true flag to count possible matches. With refresh false, the
        /// three-argument form without the first name is used. A failure while building _bw
        /// replaces it with a list from empty strings and then rethrows. Failures while building
        /// the three collections are swallowed, so those fields keep their earlier objects, or stay
        /// null on the first call.
        /// </summary>
        private void RefreshDatabaseDependencies(bool refresh)
        {
            try
            {
                /* refresh possible existing */
                btnPossibleExisting.Visible = false;

                if (refresh)
                {
                    _bw = new BewerberdatenList(Config.SqlConnection, BewerberName, BewerberVorname , BewerberEMail,false);

                    var possibleExisting = new BewerberdatenList(Config.SqlConnection, BewerberName, BewerberVorname , BewerberEMail, true);
                    // The button appears only when the second list finds matches. For example, 3
                    // matches give "3 Mögliche Vorhandene Bewerber", and 150 give " > 100 Mögliche
                    // Vorhandene Bewerber".
                    if (possibleExisting._lstBewerberdaten.Count > 0)
                    {
                        btnPossibleExisting.Visible = true;
                        btnPossibleExisting.Text = ( possibleExisting._lstBewerberdaten.Count > 100 ?" > 100" :possibleExisting._lstBewerberdaten.Count.ToString() ) + " Mögliche Vorhandene Bewerber";
                    }                    
                }
                else
                {
                    _bw = new BewerberdatenList(Config.SqlConnection, BewerberName, BewerberEMail,false);
                }
            }
            catch
            {
                _bw = new BewerberdatenList("", "", "",false);
                throw;
            }
            try
            {
                colAusschreibungen = new colAusschreibung(Config.SqlConnection);
                colDokumente = new colDokumentengruppe(Config.SqlConnection);
                colMandanten = new colMandant(Config.SqlConnection);
            }
            catch
            {

            }
        }
        #endregion

		#region Daten ins Formular einladen
		/// <summary>
		/// Alle Werte im Grid neu laden
		/// </summary>
		private void RefreshAll()
		{
			// The client selection is settled first because the posting and applicant grids both
			// read the current client; the attachment list is rebuilt on every call.
			RefreshMandant();
			if (grdMD == grdMandant)
				RefreshApplication();
			else
				RefreshBewerber(false);
			RefreshAttachments();
		}

		/// <summary>
		/// Returns the MDNr of the first selected row. With no selection it selects row 0 and
		/// returns that client, which is a side effect on the grid. It returns false with mdnr 0
		/// when the grid is empty or the row is not a clsMandant.
		/// </summary>
		private bool GetCurrentMandant(out int mdnr)
		{
			bool returnValue = false;
			mdnr = 0;
			try
			{
				if (grdMD.SelectedItems.Count > 0)
				{
					mdnr = ((clsMandant)grdMD.SelectedItems[0].GetRow().DataRow).MDNr;
					returnValue = true;
				}
				else if (grdMD.GetDataRows().GetLength(0) > 0)
				{
					// When nothing is selected, the first row is selected and its client returned.
					grdMD.SelectedItems.Add(0);
					mdnr = ((clsMandant)grdMD.GetDataRows()[0].DataRow).MDNr;
					returnValue = true;
				}
			}
			catch
			{
				returnValue = false;
			}
			return returnValue;
		}

		/* alle Mandanten neu einlesen */
		private void RefreshMandant()
		{
			int mdnr = -1;

			// Both selection handlers are detached so that the clear and reselect below do not
			// trigger nested refreshes; they are reattached on both the early-return path and the
			// normal path.
			grdMandantOld.SelectionChanged -= grdMandantOld_SelectionChanged;
			grdMandant.SelectionChanged -= grdMandant_SelectionChanged;
			if (!GetCurrentMandant(out mdnr))
			{
				mdnr = -1;
				grdMandantOld.SelectionChanged += grdMandantOld_SelectionChanged;
				grdMandant.SelectionChanged += grdMandant_SelectionChanged;
				return;
			}
			try
			{
				// mdnr was just read from this grid, so the loop reselects the same client, or row
				// 0 if GetCurrentMandant had to pick it.
				grdMD.SelectedItems.Clear();
				foreach (GridEXRow row in grdMD.GetDataRows())
				{
					if (((clsMandant)row.DataRow).MDNr == mdnr)
					{
						grdMD.SelectedItems.Add(row.RowIndex);
						break;
					}
				}
			}
			catch
			{
			}
			grdMandantOld.SelectionChanged += grdMandantOld_SelectionChanged;
			grdMandant.SelectionChanged += grdMandant_SelectionChanged;
			// Because the handlers were detached during reselection, the matching handler is
			// called once by hand to refresh the dependent grid, and the OK button caption is set
			// for the active tab.
			if (grdMD == grdMandant)
			{
				btnOK.Text = "Neuen Bewerber Anlegen";
				grdMandant_SelectionChanged(null, null);
			}
			else
			{
				btnOK.Text = "Email / Anhänge speichern";
				grdMandantOld_SelectionChanged(null, null);
			}
		}

		/// <summary>
		/// liefert die Bewerber-ID und den Datensatz-Index des aktiven Bewerbers, falls einer aktiviert ist
		/// </summary>
		/// <returns></returns>
		private bool GetCurrentBewerber(ref int BwID, ref int Idx)
		{
			// Returns the selected row's BwId and its ID property, or false with both set to 0
			// when nothing is selected. grdBewerber_SelectionChanged uses that ID as a list index.
			BwID = 0;
			Idx = 0;
			try
			{
				if (grdBewerber.SelectedItems.Count > 0)
				{
					BwID = ((Bewerberdaten)grdBewerber.SelectedItems[0].GetRow().DataRow).BwId;
					Idx = ((Bewerberdaten)grdBewerber.SelectedItems[0].GetRow().DataRow).ID;
					return true;
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// liest die Bewerberdaten neu in die GridEX ein
		/// </summary>
		/// <param name="overwrite">erzwinge erneuten Datenbankzugriff zum aktualisieren</param>
		private void RefreshBewerber(bool overwrite = false)
		{
			int bwid = -1;
			int row = -1;
			int mdnr = -1;

            // Cleared first, so the email box stays empty unless grdBewerber_SelectionChanged
            // finds a selected applicant.
            txtOldEmail.Text = "";
            
			grdBewerber.SelectionChanged -= grdBewerber_SelectionChanged;
			// Without a client, the grid is unbound and shows no applicants.
			if (!GetCurrentMandant(out mdnr))
			{
				colBewerberBindingSource.DataSource = null;
				grdBewerber.Refetch();
			}
			else if ((_bw.LastMdNr != mdnr) || overwrite)
			{
				if (!GetCurrentBewerber(ref bwid, ref row))
				{
					bwid = -1;
				}
				try
				{
					grdBewerber.SelectedItems.Clear();
					// The binding is cleared, the list is reloaded for the client and then
					// rebound; Refetch makes the grid read the new rows. Exceptions leave the grid
					// in whatever state it reached.
					colBewerberBindingSource.DataSource = null;
					_bw.LoadMdNr(mdnr);
					colBewerberBindingSource.DataSource = _bw.GetList();
					grdBewerber.Refetch();
					grdBewerber.Refresh();
				}
				catch
				{
				}
			}
			// The handler is reattached and then called once directly, so the email box reflects
			// the selection after the reload.
			grdBewerber.SelectionChanged += grdBewerber_SelectionChanged;
			// dies sorgt für die richtige Anzeige des Emailfelds
			grdBewerber_SelectionChanged(null, null);
		}

		/// <summary>
		/// liefert die ID und den Sachbearbeiter der aktuell selektierten Ausschreibung
		/// </summary>
		/// <param name="appId"></param>
		/// <param name="sachbearbeiter"></param>
		/// <returns></returns>
		private bool GetCurrentApplication(out int appId, out int? sachbearbeiter)
		{
			// The case worker comes from the posting in colAusschreibungen with the same ID. If
			// none matches, sachbearbeiter stays null, but the method still returns true because a
			// row is selected.
			appId = 0;
			sachbearbeiter = null;
			try
			{
				if (grdApplication.SelectedItems.Count > 0)
				{
					appId = ((clsAusschreibung)grdApplication.SelectedItems[0].GetRow().DataRow).ID;
					foreach (clsAusschreibung item in colAusschreibungen.GetList())
					{
						if (appId == item.ID)
						{
							sachbearbeiter = item.Sachbearbeiter;
							break;
						}
					}
					return true;
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// aktualisiert das Grid mit den Ausschreibungen
		/// </summary>
		private void RefreshApplication()
		{
			int appId = -1;
			int mdnr = -1;
			int? sachbearbeiter = null;

			// Returns without reloading when no client can be determined. Otherwise the postings
			// for that client are reloaded, filtered by the active and inactive check boxes, and
			// any exception is swallowed.
			if (!GetCurrentMandant(out mdnr))
			{
				return;
			}
			if (!GetCurrentApplication(out appId, out sachbearbeiter))
			{
				appId = -1;
			}
			try
			{
				grdApplication.SelectedItems.Clear();
				colAusschreibungen.Load(mdnr, chkAktiv.Checked, chkInaktiv.Checked);
				colAusschreibungenBindingSource.DataSource = colAusschreibungen.GetList();
				grdApplication.Refetch();
			}
			catch
			{
			}
		}

		/// <summary>
		/// liest die Anhangsliste neu und aktualisiert den Dropdown-Inhalt für den Anhangstyp
		/// </summary>
		private void RefreshAttachments()
		{
			// Both the attachment rows and the type dropdown are cleared, so repeated calls do not
			// duplicate entries. The dropdown is then filled with document groups as ID/Name pairs
			// before any row reads it.
			grdAttach.ClearItems();
			grdAttach.DropDowns["DropDownType"].ClearItems();
			try
			{
				GridEXRow typeRow;
				foreach (clsDokumentengruppe item in colDokumente.GetList())
				{
					typeRow = grdAttach.DropDowns["DropDownType"].AddItem();
					typeRow.BeginEdit();
					typeRow.Cells["ID"].Value = item.ID;
					typeRow.Cells["Name"].Value = item.Name;
					typeRow.EndEdit();
				}
			}
			catch
			{
			}
			// Anhänge aus der Email
			try
			{
				// The mail text itself always appears as the first row, with ID -1; btnOK_Click
				// treats that ID as the signal to export the mail body.
				AddAttachmentRow(-1, "Mail.txt");
				if (m_Mail.Attachments != null)
				{
					Outlook.Attachment item;
					// Outlook attachment collections are indexed from 1, so indices run from 1 to
					// Count inclusive; the stored index later fetches the same attachment in
					// btnOK_Click.
					for (int index = 1; index <= m_Mail.Attachments.Count; index++)
					{
						item = m_Mail.Attachments.Item(index);
						AddAttachmentRow(index, item.FileName);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// fügt eine Zeile in die Anhangsliste ein
		/// </summary>
		/// <param name="id"></param>
		/// <param name="filename"></param>
		private void AddAttachmentRow(int id, string filename)
		{
			// New rows default to being saved and counted as valuation documents, with the title
			// equal to the file name; the ID is stored as text so that btnOK_Click can compare it
			// with "-1".
			GridEXRow row = grdAttach.AddItem();
			row.BeginEdit();
			row.Cells["ID"].Value = id.ToString();
			row.Cells["Speichern"].Value = true;
			row.Cells["Dateiname"].Value = filename;
			row.Cells["Titel"].Value = filename;
			row.Cells["Bewertungsdokument"].Value = true;
			if (grdAttach.DropDowns["DropDownType"].RowCount > 0)
			{
				// The type defaults to the first dropdown entry and is replaced by the entry equal
				// to Config.LastAttachmentType when that value is positive. For example, entries
				// 3, 7 and 9 with a last type of 7 give 7; with 0 or 5 they give 3.
				row.Cells["Typ"].Value = grdAttach.DropDowns["DropDownType"].GetDataRows()[0].Cells[0].Value;
				int colVal;
				foreach (GridEXRow dropDownRow in grdAttach.DropDowns["DropDownType"].GetDataRows())
				{
					if (Config.LastAttachmentType > 0 && dropDownRow.Cells[0].Value != null && int.TryParse(dropDownRow.Cells[0].Value.ToString(), out colVal) && colVal == Config.LastAttachmentType)
					{
						row.Cells["Typ"].Value = dropDownRow.Cells[0].Value;
						break;
					}
				}
			}
			row.EndEdit();
		}
		#endregion

		#region Aktualisieren der Datenbank
		/// <summary>
		/// Validates the client and the attachment types, creates or updates the applicant, saves
		/// the marked attachments and closes the dialog. Every early return leaves the dialog open
		/// so the user can correct the input.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			int mdnr = 0;
			int bwid = 0;

			// Testen, ob ein Mandant ausgewählt ist
			if (!GetCurrentMandant(out mdnr))
			{
				MessageBox.Show("Bitte wählen Sie einen Mandanten aus.");
				return;
			}
			// Testen, ob bei allen gespeicherten Anhängen auch der Typ angegeben ist
			try
			{
				// Each row marked for saving must have a Typ that parses to 1 or more; any parse
				// or lookup failure counts as 0 and stops the save with a message.
				foreach (Janus.Windows.GridEX.GridEXRow row in grdAttach.GetDataRows())
				{
					if (Boolean.Parse(row.Cells["Speichern"].Value.ToString()))
					{
						int docType = 0;
						string filename = "";
						try
						{
							if (row.Cells["ID"].Value.ToString() == "-1")
							{
								filename = "Mail.txt";
								docType = int.Parse(row.Cells["Typ"].Value.ToString());
							}
							else
							{
								Outlook.Attachment attachment = m_Mail.Attachments.Item(row.Cells["ID"].Value);
								filename = attachment.FileName;

								docType = int.Parse(row.Cells["Typ"].Value.ToString());
							}
						}
						catch
						{
							docType = 0;
						}
						if (docType < 1)
						{
							MessageBox.Show("Bitte geben Sie für die Datei " + filename + " einen Dokumententyp an.");
							return;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Config.ShowError("Daten konnten nicht gespeichert werden.", ex);
				return;
			}
			// jetzt kann weitergearbeitet werden
			if (grdMD == grdMandant)
			{
				// Neuen Bewerber anlegen
				int bewerbId = 0;
				string ausId = "NULL";
				int appId = 0;
				int? sachbearbeiter = 0;
				// The selected posting ID becomes ausId, and sachbearbeiter receives that
				// posting's case worker. Without a selection ausId stays the text "NULL".
				if (GetCurrentApplication(out appId, out sachbearbeiter))
					ausId = appId.ToString();

				// Any combo value other than "0" (Frau) counts as male, so Herr with value 1 sets
				// oMale. A failure is reported, and the process continues with oMale false.
				bool oMale = false;
				string message = "";
				try
				{
					if (cmbSex.SelectedItem.Value.ToString() != "0")
						oMale = true;
				}
				catch (Exception exception)
				{
					Config.ShowError("Fehler bei initalisieren des Geschlechts!", exception);
				}

				// The applicant number must be non-blank, and CheckBwNrExists must not find it,
				// before anything is written.
				if (txtNr.Text.Trim().Length < 1 || (data.CheckBwNrExists(txtNr.Text)))
				{
                    MessageBox.Show("Bitte überprüfen Sie die Bewerber-Nr. (Es ist keine angegeben oder diese existiert bereits)");
					return;
				}

				// CreateBewerber fills bwid and bewerbId through ref; bwid then identifies the new
				// applicant when the attachments are stored below.
				if (!data.CreateBewerber(txtNr.Text, mdnr, ausId, txtNewFirstName.Text, txtNewName.Text, txtNewEmail.Text, oMale, sachbearbeiter, MailDatum, ref bwid, ref bewerbId, ref message))
				{
					// entsprechende Meldungen kommen aus der Data-Klasse
					return;
				}
				else
				{
					MessageBox.Show("Der Bewerber (" + txtNewName.Text + ", " + txtNewFirstName.Text + ") wurde erfolgreich angelegt.", "Bewerber angelegt", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
			}
			else
			{
				// die EMail des gewählten Bewerbers aktualisieren
				int idx = 0;
				// On the existing-applicant tab, bwid is the selected applicant's BwId. It is
				// used for the email update and for the attachments below.
				if (!GetCurrentBewerber(ref bwid, ref idx))
				{
					MessageBox.Show("Bitte wählen Sie einen Bewerber aus.");
					return;
				}
				// Writes the edited address to the selected applicant, then confirms, before the
				// attachments are processed.
				data.SetBewerberEmail(bwid, txtOldEmail.Text);
				MessageBox.Show("Der Bewerber wurde erfolgreich aktualisiert.", "Bewerber aktualisiert", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			/* speichern der Anhänge */
			try
			{
				
				// Each marked row is first written to a file in the temp directory, handed to
				// BewerberAttachFile with bwid and mdnr, and then that file is deleted.
				foreach (GridEXRow row in grdAttach.GetDataRows())
				{
					if (Boolean.Parse(row.Cells["Speichern"].Value.ToString()))
					{
						bool saved = true;
						string path = Path.GetTempPath();
						string filename = "Mail.txt";
						string dispName = "Mail.txt";
						bool isValuationDoc = (bool)row.Cells["Bewertungsdokument"].Value;
						string title = row.Cells["Titel"].Value.ToString();
						int doctype = int.Parse(row.Cells["Typ"].Value.ToString());


						// The mail text is exported as plain text into the temp directory. A
						// failed export is reported and skips this row.
						if (row.Cells["ID"].Value.ToString() == "-1")
						{
							//Die Zwischendatei muss eindeutig sein , sonst können mehre Bewerber-Doc mit dem selben Namen gespeichert werden!!!!
                            try
                            {
                                // The mail text file is named after the current day in dd.MM.yyyy
                                // form with a .txt extension.
                                path = path + System.DateTime.Now.ToString("dd.MM.yyyy") + ".txt";
                                m_Mail.SaveAs(path, Outlook.OlSaveAsType.olTXT);
                            }
                            catch (Exception ex)
                            {
                                saved = false;
                                Config.ShowError("Die Datei \"" + filename + "\" konnte nicht hinzufügt werden.", ex);
                            }
                            
						}
						else
						{
							Outlook.Attachment attachment = m_Mail.Attachments.Item(row.Cells["ID"].Value);

							// A stored name that is empty, "." or "..", or that contains
							// characters not allowed in file names, is replaced by a random name
							// for the temp file only; the original FileName and DisplayName are
							// still passed on for storage.
							string tempName = attachment.FileName ?? "";
							if (tempName.Length == 0 || tempName == "." || tempName == ".." || tempName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
							{
								tempName = Path.GetRandomFileName();
							}
							path += tempName;
							filename = attachment.FileName;
							dispName = attachment.DisplayName;
                            try
                            {
                                attachment.SaveAsFile(path);
                            }
                            catch (Exception ex)
                            {
                                saved = false;
                                Config.ShowError("Die Datei \"" + filename + "\" konnte nicht hinzufügt werden.", ex);
                            }
						}
						// The database write is attempted only when the temp file was written.
						if (saved && !data.BewerberAttachFile(bwid, mdnr, path, doctype, filename, dispName, isValuationDoc, title))
						{
							saved = false;
						}
                        // remove temporary file
                        File.Delete(path);
					}
				}
			}
			catch (Exception ex)
			{
				Config.ShowError("Es ist ein Fehler aufgetreten. Daten konnten nicht gespeichert werden.", ex);
				return;
			}
			// Reached only when no exception escaped the save loop.
			Close();
		}

		/// <summary>
		/// Shows the settings dialog repeatedly until the connection test passes or the user picks
		/// Cancel; cancelling closes this whole dialog. On success a new Sql object takes the
		/// sender Email and GivenName, the collections are rebuilt, and the client grid is rebound
		/// before RefreshAll.
		/// </summary>
		private void btnConfig_Click(object sender, EventArgs e)
		{
			bool cancel = false;
			bool changed = false;
			// Bearbeiten der Konfiguration
			while (!cancel && !changed)
			{
				using (frmConfig dlg = new frmConfig())
					dlg.ShowDialog();
				Config.LoadConfig();
				// Testen, ob die Konfiguration funktioniert
				string connErr;
				int userId;
				SqlTest test = new SqlTest(Config.SqlConnection);
				if (test.Test(Config.CurrentConfig.NtAuth, Config.CurrentConfig.Username, out connErr, out userId))
				{
					changed = true;
				}
				else
				{
					DialogResult dlgRes = MessageBox.Show("Es konnte keine Verbindung zur Datenbank hergestellt werden. \r\n" + Environment.NewLine + connErr + Environment.NewLine + "Möchten Sie die Konfiguration wiederholen oder den Vorgang abbrechen?", "Achtung", MessageBoxButtons.RetryCancel);
					if (dlgRes == System.Windows.Forms.DialogResult.Cancel)
					{
						cancel = true;
					}
				}
			}
			if (cancel)
			{
				Close();
				return;
			}
			// neues Datenbankobjekt mit modifziertem Verbindungsstring
			Sql tmp = new Sql(Config.SqlConnection);
			tmp.Email = data.Email;
			tmp.GivenName = data.GivenName;
			data = tmp;
            RefreshDatabaseDependencies(false);
            colMandantBindingSource.DataSource = colMandanten.GetList();
            // einiges neu laden
			RefreshAll();
		}

		/// <summary>
		/// Any tab index above 0 selects the existing-applicant client grid. The button for taking
		/// over the sender address is shown only when the mail yielded a non-empty address.
		/// </summary>
		private void TabApplicants_SelectedIndexChanged(object sender, EventArgs e)
		{
			// prüfen, ob der neue oder alte Bewerber-Tab aktiv ist
			grdMD = grdMandant;
			try
			{
				if (TabApplicants.SelectedIndex > 0)
					grdMD = grdMandantOld;
			}
			catch
			{
			}
			if (data.Email.Length > 0)
			{
				btnSetEmail.Text = "\"" + data.Email + "\" als Email übernehmen";
                btnSetEmail.Visible = true;
			}
			else
			{
				btnSetEmail.Visible = false;
			}
            RefreshAll();
		}
		#endregion

		#region alle andere Ereignisse und Methoden
		private void btnOldSetEmail_Click(object sender, EventArgs e)
		{
			// die Email aus der Mail übernehmen
			txtOldEmail.Text = data.Email;
		}

		/// <summary>
		/// den Liste der Ausschreibungen aktualisieren
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdMandant_SelectionChanged(object sender, EventArgs e)
		{
			// A new client selection on the new-applicant tab reloads its postings.
			RefreshApplication();
		}

		private void grdMandantOld_SelectionChanged(object sender, EventArgs e)
		{
			// A new client selection on the existing-applicant tab reloads its applicants, unless
			// that client is already loaded.
			RefreshBewerber(false);
		}

		/// <summary>
		/// The row's ID is used as an index into _bw.GetList(), so it must equal the row's position
		/// in that list.
		/// </summary>
		private void grdBewerber_SelectionChanged(object sender, EventArgs e)
		{
			int bwid = -1;
			int row = -1;

			if (GetCurrentBewerber(ref bwid, ref row))
			{
				txtOldEmail.Text = _bw.GetList()[row].EMail;
			}
		}

		private void btnSetEmail_Click(object sender, EventArgs e)
		{
			// Copies the sender address into the edit box; it is written to the applicant only
			// when OK is pressed.
			txtOldEmail.Text = data.Email;
		}

        private void btnCancelation_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Binds the client and posting lists and fills all grids. It then takes the first
        /// applicant with PerSucheGefunden above 0, switches to the existing-applicant tab and
        /// selects that applicant's client. If no applicant qualifies, the new-applicant tab stays
        /// active.
        /// </summary>
        private void frmBewerber_Shown(object sender, EventArgs e)
        {
            colMandantBindingSource.DataSource = colMandanten.GetList();
            grdMandant.Refetch();
            
            colAusschreibungenBindingSource.DataSource = colAusschreibungen.GetList();
            grdApplication.Refetch();

            RefreshAll();

            /* at the end, set datagrid to highest probability */
            try
            {
                var highest = _bw.GetList().Where(x => x.PerSucheGefunden > 0).FirstOrDefault();
                if (highest != null)
                {
                    TabApplicants.SelectedIndex = 1;
                    // Called directly as well, so that grdMD and the email button are set even
                    // when the index was already 1 and no change event fires.
                    TabApplicants_SelectedIndexChanged(this, new EventArgs());

                    foreach (var row in grdMandantOld.GetDataRows())
                    {
                        /* mandant gefunden, select mandant and refresh bewerber */
                        if (((clsMandant) row.DataRow).MDNr == highest.MdNr)
                        {
                            grdMandantOld.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
                            grdMandantOld.MoveTo(row);
                            // overwrite forces the applicant reload even when LastMdNr already
                            // equals the chosen client.
                            RefreshBewerber(true);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in this automatic selection is reported without a custom message,
                // and the dialog stays usable.
                Config.ShowError(null, ex);
            }
        }

        /// <summary>
        /// Toggling either filter box reloads the postings with the new active/inactive
        /// combination.
        /// </summary>
        private void chkAktiv_CheckedChanged(object sender, EventArgs e)
        {
            this.RefreshApplication();
        }

        private void chkInaktiv_CheckedChanged(object sender, EventArgs e)
        {
            this.RefreshApplication();
        }

        private void grdAttach_CellEdited(object sender, ColumnActionEventArgs e)
        {
            int value;

            // A type picked in the type column is saved as the last attachment type and written to
            // the config at once.
            if (e.Column.Key == "Typ" && grdAttach.CurrentRow.Cells[e.Column.Position].Value != null && int.TryParse(grdAttach.CurrentRow.Cells[e.Column.Position].Value.ToString(), out value))
            {
                Config.LastAttachmentType = value;
                Config.SaveConfig();
            }
        }

        private void btnPossibleExisting_Click(object sender, EventArgs e)
        {
            // Only switches tabs; the tab change handler does the refreshing.
            TabApplicants.SelectedIndex = 1;
        }

        /// <summary>
        /// Every keystroke in the name, first name or email fields reruns both applicant list
        /// queries.
        /// </summary>
        private void txtNewName_TextChanged(object sender, EventArgs e)
        {
            BewerberName = txtNewName.Text;
            this.RefreshDatabaseDependencies(true);
        }

        private void txtNewFirstName_TextChanged(object sender, EventArgs e)
        {
            BewerberVorname = txtNewFirstName.Text;
            this.RefreshDatabaseDependencies(true);
        }

        private void txtNewEmail_TextChanged(object sender, EventArgs e)
        {
            BewerberEMail = txtNewEmail.Text;
            this.RefreshDatabaseDependencies(true);
        }
		#endregion
    }
}

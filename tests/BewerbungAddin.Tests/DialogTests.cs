/*
 * Tests the add-in's Windows Forms dialogs directly: frmConfig, the applicant dialog frmBewerber
 * opened through Harness.ApplicantDialog, and the error form of Config.ShowError. Each test starts
 * from a rebuilt database and the standard configuration. It drives controls by field name with
 * Harness.Field, Click and ClickCell inside the callback that Dialogs or ApplicantDialog hands
 * each opened form, and gets back the message texts in the order shown. Results are read back from
 * the registry or with Harness.Sqlite, whose rows come as lines of |-separated columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BewerbungAddin.Classes;
using Janus.Windows.GridEX;
using Xunit;

namespace BewerbungAddin.Tests
{
    /// <summary>The add-in's dialogs as the add-in opens them, their rows and messages.</summary>
    public class DialogTests
    {
        /// <summary>
        /// Shown both for an empty number and for a number already taken, which 5 is in the test
        /// database.
        /// </summary>
        private const string NumberRefused = "Bitte überprüfen Sie die Bewerber-Nr. (Es ist keine angegeben oder diese existiert bereits)";

        public DialogTests()
        {
            Harness.CreateDatabase();
            Harness.Configure();
        }

        private static string Text(Form form, string box)
        {
            return Harness.Field<TextBox>(form, box).Text;
        }

        [Fact]
        public void ConfigurationListsTheServicesDatabasesTestsTheLoginAndStoresIt()
        {
            // The key must exist, because DeleteSubKeyTree without its second argument throws for
            // a missing one; deleting it keeps values from earlier tests out of LoadConfig.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Northwind Labs");
            Config.LoadConfig();
            string[] listed = null;
            var messages = Harness.Dialogs(() => new frmConfig().ShowDialog(), form =>
            {
                if (!(form is frmConfig))
                    return;
                Harness.Field<RadioButton>(form, "optStandardApi").Checked = true;
                Harness.Click(form, "btnRefresh");
                var list = Harness.Field<ListBox>(form, "lstServer");
                listed = list.Items.Cast<string>().ToArray();
                list.SelectedIndex = 0;
                Harness.Field<TextBox>(form, "txtUserName").Text = "hr";
                Harness.Field<TextBox>(form, "txtPassword").Text = "falsch";
                // The wrong password gives the first message, and the right one gives the second.
                Harness.Click(form, "btnTest");
                Harness.Field<TextBox>(form, "txtPassword").Text = "hr-test";
                Harness.Click(form, "btnTest");
                Harness.Click(form, "btnOK");
            });
            Assert.Equal(new[] { "HRTest" }, listed);
            Assert.Contains("Login failed for user 'hr'.", messages[0]);
            Assert.Equal("Verbindung erfolgreich hergestellt", messages[1]);
            // This compare needs Crypto.Encrypt to give the same text for the same password each
            // time.
            Assert.Equal(Crypto.Encrypt("hr-test"), Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Northwind Labs\Outlook").GetValue("Passwort"));

            // Both values are cleared in memory and loaded again, so the check below works only
            // from what btnOK stored.
            Config.CurrentConfig.Password = Config.CurrentConfig.DatabaseGuidApi = "";
            Config.LoadConfig();
            Assert.True(Api.Api.IsCurrentConfigOk());

            // A user-defined service that lists a database without a name (/ohne-name) or answers no list (/leer):
            // the stored login is shown and kept, and Refresh lists nothing.
            var service = new HttpListener();
            service.Prefixes.Add("http://localhost:33135/");
            service.Start();
            // A background thread, so a GetContext that is still blocked does not keep the process
            // alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext call = service.GetContext();
                        // The /leer path answers the JSON null, and every other path answers a
                        // list whose one entry has only a Key.
                        byte[] body = Encoding.UTF8.GetBytes(call.Request.Url.AbsolutePath.StartsWith("/leer") ? "null" : "[{\"Key\":\"test-key\"}]");
                        using (HttpListenerResponse response = call.Response)
                            response.OutputStream.Write(body, 0, body.Length);
                    }
                }
                catch (HttpListenerException)
                {
                }
            }) { IsBackground = true }.Start();
            // Saved before the dialog opens, so frmConfig starts with the user-defined service at
            // /ohne-name.
            Config.CurrentConfig.UseLocalApi = false;
            Config.CurrentConfig.UrlApi = "http://localhost:33135/ohne-name";
            Config.SaveConfig();
            string shown = null;
            int refreshed = -1;
            Harness.Dialogs(() => new frmConfig().ShowDialog(), form =>
            {
                shown = Text(form, "txtUserName");
                Harness.Field<TextBox>(form, "txtUserdefinedApi").Text = "http://localhost:33135/leer";
                Harness.Click(form, "btnRefresh");
                refreshed = Harness.Field<ListBox>(form, "lstServer").Items.Count;
                Harness.Click(form, "btnOK");
            });
            service.Close();
            Assert.Equal("hr", shown);
            Assert.Equal(0, refreshed);
            // The user name stays stored after OK, although the new service listed nothing.
            Assert.Equal("hr", Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Northwind Labs\Outlook").GetValue("Username"));
        }

        [Fact]
        public void NewApplicantIsCreatedWithTheKeptAttachmentsAndTheMailText()
        {
            string[] prefilled = null;
            var messages = Harness.ApplicantDialog(dialog =>
            {
                prefilled = new[] { "txtNr", "txtNewName", "txtNewFirstName", "txtNewEmail" }.Select(box => Text(dialog, box)).ToArray();
                var number = Harness.Field<TextBox>(dialog, "txtNr");
                // An empty number is refused first; 6 is then accepted.
                number.Text = "";
                Harness.Click(dialog, "btnOK");
                number.Text = "6";
                var postings = Harness.Field<GridEX>(dialog, "grdApplication");
                // Selects posting 12 by clicking its row; the bw_bewerbung_it assert below expects
                // this id.
                Harness.ClickCell(postings, postings.GetDataRows().Single(row => ((clsAusschreibung)row.DataRow).ID == 12).RowIndex, "Nummer");
                var attachments = Harness.Field<GridEX>(dialog, "grdAttach");
                // The Typ cell is clicked twice before its editing control is read as a ComboBox.
                // Item 1 ends up as document group 4 for Lebenslauf.txt and as
                // Config.LastAttachmentType.
                Harness.ClickCell(attachments, 1, "Typ");
                Harness.ClickCell(attachments, 1, "Typ");
                ((ComboBox)((DataGridView)attachments.Controls[0]).EditingControl).SelectedIndex = 1;
                Harness.ClickCell(attachments, 1, "Titel");
                GridEXRow resume = attachments.GetDataRows()[1];
                resume.Cells["Titel"].Value = "Lebenslauf Erika";
                // Unchecked for the resume only, so its AuswahlBewertung is 0 while Mail.txt keeps
                // 1.
                resume.Cells["Bewertungsdokument"].Value = false;
                Harness.Click(dialog, "btnOK");
            });
            Assert.Equal(new[] { "6", "Mustermann", "Erika", "erika.mustermann@example.com" }, prefilled);
            Assert.Equal(new[] { NumberRefused, "Der Bewerber (Mustermann, Erika) wurde erfolgreich angelegt." }, messages);
            Assert.Equal(4, Config.LastAttachmentType);
            // The columns of bw in order: id 2, number 6, client 1, name, first name, the mail's
            // address, and 0.
            Assert.Equal("2|6|1|Mustermann|Erika|erika.mustermann@example.com|0", Harness.Sqlite("select * from bw where bwid=2"));
            // Expects one status history row, posting 12, and Sachbearbeiter 7, which is the user
            // id the login yields in the API tests.
            Assert.Equal("1|12|7", Harness.Sqlite("select (select count(*) from BW_StatusHist_IT where bwid=2), Ausschreibung, sachbearbeiter from bw_bewerbung_it where bwid=2"));
            Assert.Equal("2|1|Lebenslauf.txt|4|Lebenslauf Erika|0\n2|1|Mail.txt|3|Mail.txt|1",
                Harness.Sqlite("select bwid, mdnr, dateiname, dokgrupp, DokumentTitel, AuswahlBewertung from BW_Dokumente order by dateiname"));
            Assert.StartsWith("Lebenslauf\n==========", Harness.Sqlite("select dokument from BW_Dokumente where dateiname='Lebenslauf.txt'"));
            Assert.Contains("anbei sende ich Ihnen meine Bewerbung", Harness.Sqlite("select dokument from BW_Dokumente where dateiname='Mail.txt'"));
        }

        [Fact]
        public void NewApplicantIsRefusedWithoutAFreeNumberOrWithAnAttachmentWithoutType()
        {
            var messages = Harness.ApplicantDialog(dialog =>
            {
                var number = Harness.Field<TextBox>(dialog, "txtNr");
                number.Text = "";
                Harness.Click(dialog, "btnOK");
                number.Text = "5";
                Harness.Click(dialog, "btnOK");
                number.Text = "6";
                // Row 1 is Lebenslauf.txt, as the message naming that file shows.
                Harness.Field<GridEX>(dialog, "grdAttach").GetDataRows()[1].Cells["Typ"].Value = null;
                Harness.Click(dialog, "btnOK");
            });
            Assert.Equal(new[] { NumberRefused, NumberRefused, "Bitte geben Sie für die Datei Lebenslauf.txt einen Dokumententyp an." }, messages);
            // Nothing is saved: the one bw row is the database's own applicant.
            Assert.Equal("1|0|0", Harness.Sqlite("select (select count(*) from bw), (select count(*) from bw_bewerbung_it), (select count(*) from BW_Dokumente)"));
        }

        [Fact]
        public void AttachmentRowsStartWithTheLastUsedTypeWhenItExists()
        {
            // A last type that exists, 4, is kept; 99 gives way to 3 for both attachment rows.
            foreach (var (last, expected) in new[] { (4, 4), (99, 3) })
            {
                Config.LastAttachmentType = last;
                object[] types = null;
                Harness.ApplicantDialog(dialog => types = Harness.Field<GridEX>(dialog, "grdAttach").GetDataRows().Select(row => row.Cells["Typ"].Value).ToArray());
                Assert.Equal(new object[] { expected, expected }, types);
            }
        }

        [Fact]
        public void WithoutASelectedClientTheNewApplicantGoesToTheFirstClient()
        {
            Harness.ApplicantDialog(dialog =>
            {
                var clients = Harness.Field<GridEX>(dialog, "grdMandant");
                // CreateDelegate builds a delegate equal to the attached one (same dialog, same
                // method), so -= removes it and clearing the selection no longer triggers the
                // handler. A renamed handler makes CreateDelegate throw.
                clients.SelectionChanged -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), dialog, "grdMandant_SelectionChanged");
                clients.SelectedItems.Clear();
                Harness.Click(dialog, "btnOK");
            });
            // With no client selected, number 6 is saved under client 1.
            Assert.Equal("1", Harness.Sqlite("select mdnr from bw where bwnr='6'"));
        }

        [Fact]
        public void MailIsAddedToTheMatchingApplicant()
        {
            // Adds a second applicant, id 2 with number 7 under client 2, with the same name but
            // another address, for the dialog to offer as a match.
            Harness.Sqlite("insert into bw values (2,'7',2,'Mustermann','Erika','alt@example.com',0);");
            object[] found = null;
            int[] highlighted = null;
            var messages = Harness.ApplicantDialog(dialog =>
            {
                var clients = Harness.Field<GridEX>(dialog, "grdMandantOld");
                // Expected: the existing-applicant tab (index 1), client 2 selected, and one
                // possible match named on the button.
                found = new object[]
                {
                    Harness.Field<TabControl>(dialog, "TabApplicants").SelectedIndex,
                    ((clsMandant)clients.SelectedItems[0].GetRow().DataRow).MDNr,
                    Harness.Field<Button>(dialog, "btnPossibleExisting").Text
                };
                // Client 2 sits in grid row 1, which is the row highlighted.
                highlighted = ((DataGridView)clients.Controls[0]).SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index).ToArray();
                // OK before an applicant is picked gives the first message.
                Harness.Click(dialog, "btnOK");
                var applicants = Harness.Field<GridEX>(dialog, "grdBewerber");
                Harness.ClickCell(applicants, applicants.GetDataRows().Single(row => ((Bewerberdaten)row.DataRow).BwId == 2).RowIndex, "NameKomplett");
                // Takes over the mail's address, which replaces the stored one.
                Harness.Click(dialog, "btnSetEmail");
                Harness.Click(dialog, "btnOK");
            });
            Assert.Equal(new object[] { 1, 2, "1 Mögliche Vorhandene Bewerber" }, found);
            Assert.Equal(new[] { 1 }, highlighted);
            Assert.Equal(new[] { "Bitte wählen Sie einen Bewerber aus.", "Der Bewerber wurde erfolgreich aktualisiert." }, messages);
            Assert.Equal("erika.mustermann@example.com", Harness.Sqlite("select email from bw where bwid=2"));
            // Both attachments go to applicant 2 under its client 2.
            Assert.Equal("2|2|Lebenslauf.txt\n2|2|Mail.txt", Harness.Sqlite("select bwid, mdnr, dateiname from BW_Dokumente order by dateiname"));
        }

        [Fact]
        public void SettingsRetryAFailingConnectionAndReloadFromTheNewDatabase()
        {
            // Consumed in order: the first settings round fails and gets Retry, the retry with the
            // right password loads, and the second round fails and gets Cancel. Both queues must
            // end empty.
            var passwords = new Queue<string>(new[] { "falsch", "hr-test", "falsch" });
            var answers = new Queue<string>(new[] { "Retry", "Cancel" });
            string[] clients = null, afterCancel = null;
            Func<frmBewerber, string[]> listed = dialog => Harness.Field<GridEX>(dialog, "grdMandant").GetDataRows().Select(row => ((clsMandant)row.DataRow).Mandant).ToArray();
            var messages = Harness.ApplicantDialog(dialog =>
            {
                // Inserted before the first settings round, so a third client in the list shows
                // that the dialog reloaded from the database.
                Harness.Sqlite("insert into Mandant_OV values (3,'Westwind KG','Köln');");
                Harness.Click(dialog, "btnConfig");
                clients = listed(dialog);
                // Cancelled, the dialog closes as it was and loads nothing from the failing connection.
                Harness.Click(dialog, "btnConfig");
                afterCancel = listed(dialog);
            }, others: form =>
            {
                if (form is frmConfig)
                {
                    Harness.Field<TextBox>(form, "txtPassword").Text = passwords.Dequeue();
                    Harness.Click(form, "btnOK");
                }
                else
                    Harness.Answer(form, answers.Dequeue());
            });
            Assert.All(messages, message => Assert.StartsWith("Es konnte keine Verbindung zur Datenbank hergestellt werden.", message));
            Assert.Empty(passwords);
            Assert.Empty(answers);
            Assert.Equal(new[] { "Nordwind GmbH", "Südwind AG", "Westwind KG" }, clients);
            Assert.Equal(clients, afterCancel);
        }

        [Fact]
        public void ErrorsAreShownWithMessageStackAndVersionDate()
        {
            Exception error;
            try
            {
                // Thrown and caught so that the exception has a stack trace naming this test
                // method.
                throw new InvalidOperationException("Testfehler");
            }
            catch (Exception ex)
            {
                error = ex;
            }
            string[] shown = null;
            Harness.Dialogs(() => Config.ShowError("Daten konnten nicht gespeichert werden.", error), form =>
            {
                shown = new[] { Text(form, "txtError"), Text(form, "txtStack"), Harness.Field<Label>(form, "lblVersion").Text };
                form.Close();
            });
            Assert.Equal("Daten konnten nicht gespeichert werden." + Environment.NewLine + "Testfehler", shown[0]);
            Assert.Contains(nameof(ErrorsAreShownWithMessageStackAndVersionDate), shown[1]);
            // The version date appears in the current culture's short date format.
            Assert.Equal(new DateTime(2012, 4, 16).ToShortDateString(), shown[2]);
        }

        [Fact]
        public void FailedPrefillStepsAreListedBehindTheQuestionMark()
        {
            // A mail with a subject and body but no sender header, so recognising the sender name
            // fails.
            string mail = Path.Combine(Path.GetTempPath(), "ohne-absender.eml");
            File.WriteAllText(mail, "Subject: Bewerbung\r\n\r\nText\r\n");
            bool shown = false;
            var messages = Harness.ApplicantDialog(dialog =>
            {
                // btnError appears when a prefill step failed, and its click shows the list of
                // failed steps as the one message.
                shown = Harness.Field<Button>(dialog, "btnError").Visible;
                Harness.Click(dialog, "btnError");
            }, mail);
            Assert.True(shown);
            Assert.StartsWith("Erkenne Sendernamen - ", Assert.Single(messages));
        }
    }
}

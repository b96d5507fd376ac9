/*
 * Drives the add-in through its ribbon. Each test rebuilds the database, sets a configuration,
 * builds an Outlook application whose active explorer selects the given mail files, and clicks the
 * button captioned Bewerber on a new AddinModule. Harness.Dialogs runs the click, hands each
 * opened form to the callback, and returns the texts that the tests check as the shown messages.
 */
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Xunit;

namespace BewerbungAddin.Tests
{
    /// <summary>Outlook's part as example/OutlookHost plays it, the ribbon button clicked.</summary>
    public class AddinTests
    {
        public AddinTests()
        {
            Harness.CreateDatabase();
        }

        private static void ClickRibbonButton(params string[] selectedMails)
        {
            var outlook = new Outlook.Application();
            outlook.ActiveExplorer().Selection.AddRange(selectedMails.Select(file => new Outlook.MailItem(file)));
            var module = new AddinModule { HostApplication = outlook };
            // Single fails the test unless exactly one ribbon button carries this caption.
            module.GetContainer().Components.OfType<ADXRibbonButton>().Single(b => b.Caption == "Bewerber").PerformClick();
        }

        [Fact]
        public void RibbonButtonOpensTheApplicantDialogForTheSelectedMail()
        {
            Harness.Configure();
            string[] names = null;
            // Closing the form lets the modal dialog that the click opened return.
            Harness.Dialogs(() => ClickRibbonButton(Harness.SampleMail), form =>
            {
                names = new[] { "txtNewName", "txtNewFirstName", "txtNewEmail" }.Select(box => Harness.Field<TextBox>(form, box).Text).ToArray();
                form.Close();
            });
            Assert.Equal(new[] { "Mustermann", "Erika", "erika.mustermann@example.com" }, names);
        }

        [Fact]
        public void WithoutASelectedMailTheAddinAsksForOne()
        {
            Harness.Configure();
            var messages = Harness.Dialogs(() => ClickRibbonButton(), form => { });
            Assert.StartsWith("Bitte wählen Sie eine Ansicht mit einer Auflistung von Emails aus,", Assert.Single(messages));
        }

        [Fact]
        public void AFailingConfigurationOpensTheConfigurationDialogFirst()
        {
            // This key is not listed by the local service, so the connection check fails.
            Harness.Configure(key: "unbekannt");
            string first = null;
            var messages = Harness.Dialogs(() => ClickRibbonButton(Harness.SampleMail), form =>
            {
                // The ?? keeps only the first form's type; later forms leave it as it is.
                first = first ?? form.GetType().Name;
                if (form is frmConfig)
                    form.Close();
            });
            Assert.Equal("frmConfig", first);
            Assert.StartsWith("Es konnte keine Verbindung zur Datenbank hergestellt werden.", Assert.Single(messages));
        }
    }
}

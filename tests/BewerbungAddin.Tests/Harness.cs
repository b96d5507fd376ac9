using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BewerbungAddin.Tests
{
    /// <summary>
    /// The test database in the SQL Server stand-in (tests/BewerbungAddin.Tests/settings, started by tests/run),
    /// the add-in's settings for it, and helpers to drive the add-in's modal dialogs.
    /// </summary>
    public static class Harness
    {
        public static readonly string Root = FindRoot();
        public static readonly string SampleMail = Path.Combine(Root, "example", "OutlookHost", "Bewerbung.eml");
        private static readonly string DatabaseFile = Path.Combine(Root, "tests", "BewerbungAddin.Tests", "settings", "data", "HRTest.db");
        public const string Connection = "Data Source=127.0.0.1,14331;Initial Catalog=HRTest;User ID=hr;Password=hr-test;Connect Timeout=5";

        /// <summary>Two clients, postings active and ended, two document types, the login "hr" (user 7) with
        /// autonumbering, and the applicant Hans Müller of client 2.</summary>
        public const string Seed =
            "insert into sec_login_dt values (7,'hr',0,0); insert into sec_user_dt values (7); insert into Optionen_all_Users values (7,1);" +
            "insert into Mandant_OV values (1,'Nordwind GmbH','Hamburg'),(2,'Südwind AG','München');" +
            "insert into suche values (1,12,1,'Sachbearbeiter Personal','2026-01-01',null,'P-12',7),(1,13,1,'Lohnbuchhalter','2020-01-01','2020-06-30','L-13',null)," +
            "(1,14,1,'Controller','2026-01-01','2099-12-31','C-14',99),(2,21,1,'Assistenz','2026-01-01',null,'A-21',null);" +
            "insert into sysIData_DokumentGruppen values (3,'Anschreiben'),(4,'Lebenslauf');" +
            "insert into bw values (1,'5',2,'Müller','Hans','hans@example.com',-1);";

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "db", "schema.sql")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>Creates the database HRTest anew from db/schema.sql, then runs the given SQL in it.</summary>
        public static void CreateDatabase(string sql = Seed)
        {
            SqlConnection.ClearAllPools();
            Directory.CreateDirectory(Path.GetDirectoryName(DatabaseFile));
            File.Delete(DatabaseFile);
            Sqlite(File.ReadAllText(Path.Combine(Root, "db", "schema.sql")) + sql);
        }

        public static string Sqlite(string sql)
        {
            var start = new ProcessStartInfo("sqlite3", "\"" + DatabaseFile + "\"")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false, StandardOutputEncoding = Encoding.UTF8
            };
            using (Process sqlite = Process.Start(start))
            {
                using (var input = new StreamWriter(sqlite.StandardInput.BaseStream, new UTF8Encoding(false)))
                    input.Write(sql);
                string output = sqlite.StandardOutput.ReadToEnd();
                sqlite.WaitForExit();
                return output.Trim();
            }
        }

        /// <summary>Stores a working configuration for the current user: the HR service stand-in of the tests
        /// as the local API (its port in the machine's registry), the test database's key and the login.</summary>
        public static void Configure(string password = "hr-test", string key = "test-key")
        {
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\ellatra Software und Consulting AG\velvoDex\Database").SetValue("HRApplicationPort", "33134");
            Config.CurrentConfig.UseLocalApi = true;
            Config.CurrentConfig.NtAuth = false;
            Config.CurrentConfig.Username = "hr";
            Config.CurrentConfig.Password = password;
            Config.CurrentConfig.DatabaseGuidApi = key;
            Config.LastAttachmentType = 0;
            Config.SaveConfig();
            Api.Api.IsCurrentConfigOk();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm), else null.</summary>
        public static string MessageText(Form form)
        {
            return form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
        }

        /// <summary>Clicks the message box's button with the given text (OK, Cancel, Retry, ...).</summary>
        public static void Answer(Form messageBox, string button)
        {
            Field<Button[]>(messageBox, "buttons").First(b => b != null && b.Text.Replace("&", "") == button).PerformClick();
        }

        /// <summary>
        /// Runs start, which opens modal dialogs, and hands each form that opens meanwhile to handle (posted
        /// from a timer on this thread, so that handle may open dialogs itself). Message boxes that handle
        /// leaves open are closed; their texts are returned. A failure in handle closes the form and is rethrown.
        /// </summary>
        public static List<string> Dialogs(Action start, Action<Form> handle)
        {
            var messages = new List<string>();
            Exception failure = null;
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
                {
                    string text = MessageText(form);
                    if (text != null)
                        messages.Add(text);
                    form.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            handle(form);
                        }
                        catch (Exception ex)
                        {
                            failure = failure ?? ex;
                        }
                        if (form.Visible && (text != null || failure != null))
                            form.Close();
                    }));
                }
            };
            timer.Start();
            try
            {
                start();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            return messages;
        }

        /// <summary>Opens the applicant dialog for the mail as the add-in does and hands it to act; the
        /// dialogs it opens go to others.</summary>
        public static List<string> ApplicantDialog(Action<frmBewerber> act, string mail = null, Action<Form> others = null)
        {
            var dialog = new frmBewerber(new Outlook.MailItem(mail ?? SampleMail));
            return Dialogs(() => dialog.ShowDialog(), form =>
            {
                if (form != dialog)
                    others?.Invoke(form);
                else
                    try
                    {
                        act(dialog);
                    }
                    finally
                    {
                        dialog.Close();
                    }
            });
        }

        public static void Click(Form form, string button)
        {
            Field<Button>(form, button).PerformClick();
        }

        /// <summary>Clicks a cell of the grid with the mouse: pressed and released in its middle.</summary>
        public static void ClickCell(GridEX grid, int row, string column)
        {
            var cells = (DataGridView)grid.Controls[0];
            Rectangle cell = cells.GetCellDisplayRectangle(cells.Columns[column].Index, row, false);
            var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            foreach (string step in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(DataGridView).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cells, new object[] { click });
        }
    }
}

// The start: a small Windows Forms program that plays Outlook's part for the add-in, and no more. It lists
// the mails of the .eml files named on its command line as the explorer's mails (the selection follows the
// list), creates the add-in's AddinModule, hands it the application and shows the module's own ribbon tab,
// command bar and context menu; each of their buttons raises that control's event in the module.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace OutlookHost
{
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs its UI thread in a single-threaded COM apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.Run(new HostForm(args));
        }
    }

    public class HostForm : Form
    {
        /// <summary>
        /// The form creates one application and, through it, one explorer. The list writes that
        /// explorer's Selection, and the module is handed this same object as its HostApplication.
        /// </summary>
        private readonly Outlook.Application outlook = new Outlook.Application();
        private readonly BewerbungAddin.AddinModule module = new BewerbungAddin.AddinModule();
        private readonly ListView mails = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };

        public HostForm(string[] emlFiles)
        {
            Text = "Posteingang - Outlook";
            Size = new Size(760, 420);
            module.HostApplication = outlook;
            mails.Columns.Add("Von", 220);
            mails.Columns.Add("Betreff", 320);
            mails.Columns.Add("Erhalten", 160);
            foreach (string file in emlFiles)
            {
                var mail = new Outlook.MailItem(file);
                // Tag keeps the MailItem itself, so the selection handler can pass the mail object
                // to the explorer rather than its text. The "g" format gives the short date and
                // time of the current culture.
                mails.Items.Add(new ListViewItem(new[] { mail.SenderName, mail.Subject, mail.CreationTime.ToString("g") }) { Tag = mail });
            }
            // The explorer's selection is rebuilt from scratch on each change, so it mirrors the
            // list. With MultiSelect off it holds at most one mail, and it is left empty when the
            // row is deselected.
            mails.SelectedIndexChanged += (s, e) =>
            {
                outlook.ActiveExplorer().Selection.Clear();
                outlook.ActiveExplorer().Selection.AddRange(mails.SelectedItems.Cast<ListViewItem>().Select(item => item.Tag));
            };
            // The strip is created empty here so that the context menu's buttons added below have
            // a menu to go into.
            mails.ContextMenuStrip = new ContextMenuStrip();
            Controls.Add(mails);

            // Each control of the module joins this container when it is constructed. That is how
            // every command bar, context menu and ribbon tab of the module is found here by type.
            ComponentCollection controls = module.GetContainer().Components;
            foreach (ADXCommandBar bar in controls.OfType<ADXCommandBar>())
            {
                var strip = new ToolStrip { Name = bar.CommandBarName };
                strip.Items.Add(new ToolStripLabel(bar.CommandBarName + ":"));
                foreach (ADXCommandBarButton button in bar.Controls)
                    strip.Items.Add(button.Caption, ImageOf(button.ImageList, button.Image), (s, e) => button.PerformClick());
                Controls.Add(strip);
            }
            foreach (ADXContextMenu menu in controls.OfType<ADXContextMenu>())
                foreach (ADXCommandBarButton button in menu.Controls)
                    mails.ContextMenuStrip.Items.Add(button.Caption, ImageOf(button.ImageList, button.Image), (s, e) => button.PerformClick());

            var ribbon = new TabControl { Dock = DockStyle.Top, Height = 110 };
            foreach (ADXRibbonTab tab in controls.OfType<ADXRibbonTab>())
            {
                var page = new TabPage(tab.Caption);
                foreach (ADXRibbonGroup group in tab.Controls)
                {
                    var box = new GroupBox { Text = group.Caption, Dock = DockStyle.Left, Width = 100 };
                    foreach (ADXRibbonButton button in group.Controls)
                    {
                        var control = new Button { Text = button.Caption, Dock = DockStyle.Fill, Image = ImageOf(button.ImageList, button.Image), TextImageRelation = TextImageRelation.ImageAboveText };
                        control.Click += (s, e) => button.PerformClick();
                        box.Controls.Add(control);
                    }
                    page.Controls.Add(box);
                }
                ribbon.TabPages.Add(page);
            }
            // Added last, the ribbon is docked first and sits at the very top. The command bar
            // strips, which dock to the top by default, come below it, and the list fills what is
            // left.
            Controls.Add(ribbon);
        }

        private static Image ImageOf(ImageList list, int index)
        {
            // A missing list, or an index at or past the image count (3 for a list of three
            // images), gives no image instead of an exception.
            return list != null && index < list.Images.Count ? list.Images[index] : null;
        }
    }
}

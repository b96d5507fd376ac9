/*
 * Runs the Outlook add-in, building a command-bar button, a context-menu button and a ribbon
 * button that all end in one click handler. That handler reloads the configuration and checks the
 * database connection, offering the config dialog once when the target is the standard one. It
 * then needs a mail item selected in the active explorer, and opens the applicant form modally for
 * it. Errors inside the handler go to Config.ShowError, and the other two click handlers only
 * forward to it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;
using BewerbungAddin.Api;

namespace BewerbungAddin
{
    /// <summary>
    ///   Add-in Express Add-in Module
    /// </summary>
    [GuidAttribute("52298474-9F83-4B5A-BDF4-8D54EE7CFB82"),
    ProgId("BewerbungAddin.AddinModule")]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        /// <summary>
        /// Command bar limited to Outlook and marked both Temporary and UseForRibbon; btnCommandBar
        /// is its only control.
        /// </summary>
        private ADXCommandBar Bewerbung;
        private ADXCommandBarButton btnCommandBar;
        private ImageList imageList_32;
        private ADXRibbonTab adxRibbonTab1;
        private ADXRibbonGroup adxRibbonGroup1;
        /// <summary>
        /// Shown only on the mail-read ribbon, while its tab and group are declared for the mail
        /// ribbons in general; its large image comes from imageList_32.
        /// </summary>
        private ADXRibbonButton btnRibbon;
        private ADXContextMenu adxContextMenu1;
        /// <summary>
        /// Context-menu entry whose Click handler holds all the logic; the ribbon and command-bar
        /// buttons call it with a null sender.
        /// </summary>
        private ADXCommandBarButton btnContext;
        private ImageList imageList_16;
        private ImageList imageList_16_2;
        private System.ComponentModel.IContainer components;

        public AddinModule()
        {
            InitializeComponent();
        }

        /// <summary>
        ///   Required by Add-in Express - do not modify
        ///   the following code.
        /// </summary>
        /// <exclude/>
        #region Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.Bewerbung = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.btnCommandBar = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.imageList_16_2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList_16 = new System.Windows.Forms.ImageList(this.components);
            this.imageList_32 = new System.Windows.Forms.ImageList(this.components);
            this.adxRibbonTab1 = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.btnRibbon = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxContextMenu1 = new AddinExpress.MSO.ADXContextMenu(this.components);
            this.btnContext = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            // 
            // Bewerbung
            // 
            this.Bewerbung.CommandBarName = "Bewerbung";
            this.Bewerbung.CommandBarTag = "7acae9b5-f1d6-4caf-96f1-92c0d67064c8";
            this.Bewerbung.Controls.Add(this.btnCommandBar);
            this.Bewerbung.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.Bewerbung.Temporary = true;
            this.Bewerbung.UpdateCounter = 11;
            this.Bewerbung.UseForRibbon = true;
            // 
            // btnCommandBar
            // 
            this.btnCommandBar.Caption = "Bewerber";
            this.btnCommandBar.ControlTag = "29dc4b07-f019-46b3-b49f-d0ee72e1fd98";
            this.btnCommandBar.Image = 0;
            this.btnCommandBar.ImageList = this.imageList_16_2;
            this.btnCommandBar.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnCommandBar.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.btnCommandBar.Temporary = true;
            this.btnCommandBar.UpdateCounter = 9;
            this.btnCommandBar.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnCommandBar_Click);
            // 
            // imageList_16_2
            // 
            this.imageList_16_2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_16_2.ImageStream")));
            this.imageList_16_2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_16_2.Images.SetKeyName(0, "users_16.ico");
            // 
            // imageList_16
            // 
            this.imageList_16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_16.ImageStream")));
            this.imageList_16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_16.Images.SetKeyName(0, "users_16.png");
            // 
            // imageList_32
            // 
            this.imageList_32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_32.ImageStream")));
            this.imageList_32.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_32.Images.SetKeyName(0, "users_32.png");
            // 
            // adxRibbonTab1
            // 
            this.adxRibbonTab1.Caption = "Personalwirtschaft";
            this.adxRibbonTab1.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbonTab1.Id = "adxRibbonTab_3e9fe13532964ccb80e4770e0119b8ad";
            this.adxRibbonTab1.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonMail;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Caption = "Bewerbung";
            this.adxRibbonGroup1.Controls.Add(this.btnRibbon);
            this.adxRibbonGroup1.Id = "adxRibbonGroup_980f059bf2d145debef33f2eaeca3955";
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonMail;
            // 
            // btnRibbon
            // 
            this.btnRibbon.Caption = "Bewerber";
            this.btnRibbon.Id = "adxRibbonButton_e22644722f5b4f02986fbd2f4a655d0f";
            this.btnRibbon.Image = 0;
            this.btnRibbon.ImageList = this.imageList_32;
            this.btnRibbon.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnRibbon.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbonMailRead;
            this.btnRibbon.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
            this.btnRibbon.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnRibbon_OnClick);
            // 
            // adxContextMenu1
            // 
            this.adxContextMenu1.CommandBarName = "Context Menu";
            this.adxContextMenu1.CommandBarTag = "9672f345-60d3-4480-9cbe-a26b084966df";
            this.adxContextMenu1.Controls.Add(this.btnContext);
            this.adxContextMenu1.SupportedApp = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxContextMenu1.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.adxContextMenu1.UpdateCounter = 7;
            // 
            // btnContext
            // 
            this.btnContext.Caption = "Bewerber";
            this.btnContext.ControlTag = "afc33a0f-6bdf-4568-b502-fe2626159d9a";
            this.btnContext.Image = 0;
            this.btnContext.ImageList = this.imageList_16_2;
            this.btnContext.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnContext.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.btnContext.Temporary = true;
            this.btnContext.UpdateCounter = 12;
            this.btnContext.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnContext_Click);
            // 
            // AddinModule
            // 
            this.AddinName = "BewerbungAddin";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
        }
        #region Add-in Express automatic code

        // Required by Add-in Express - do not modify
        // the methods within this region

        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container lazily, so the library never receives null from this override.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Called during COM registration and unregistration; both hand the type to the library's
        /// static ADXRegister and ADXUnregister.
        /// </summary>
        [ComRegisterFunctionAttribute]
        public static void AddinRegister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunctionAttribute]
        public static void AddinUnregister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }

        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #endregion
        #endregion

        /// <summary>
        /// Null when the host is not an Outlook _Application, because of the as-cast; every use
        /// below sits inside a try.
        /// </summary>
        public Outlook._Application OutlookApp => HostApplication as Outlook._Application;

        /// <summary>
        /// The configuration and connection are checked before the mail selection, so a bad setup
        /// shows its message even when no mail is selected.
        /// </summary>
        private void btnContext_Click(object sender)
        {
            try
            {
                // Reloaded on every click so that a configuration saved elsewhere is used by the
                // connection test.
                Config.LoadConfig();

                string connectionString;
                string error;
                int userId;

                if (!Api.Api.IsCurrentConfigOk(out connectionString, out error, out userId))
                {
                    // Only the standard target gets the config dialog; any other target shows
                    // server, database and error text, then ends the click.
                    if (Config.CurrentConfig.Target != TargetConfiguration.Standard)
                    {
                        MessageBox.Show("Es konnte keine Verbindung zur Datenbank des Hosters hergestellt werden." +
                                        Environment.NewLine +
                                        "(Server: " + Config.CurrentConfig.SqlServer + "/" +
                                        Config.CurrentConfig.Database + ")" + Environment.NewLine + error);
                        return;
                    }
                    
                    // show config form
                    using (Form f = new frmConfig())
                        f.ShowDialog();

                    // Re-read after the dialog so the second IsCurrentConfigOk sees what was saved
                    // there; a second failure ends the click.
                    Config.LoadConfig();

                    if (!Api.Api.IsCurrentConfigOk(out connectionString, out error, out userId))
                    {
                        MessageBox.Show("Es konnte keine Verbindung zur Datenbank hergestellt werden." +
                                        Environment.NewLine + error);
                        return;
                    }
                }
                
                bool emailSelected;

                Outlook.MailItem mail = null;

                try
                {
                    // Item(1) is the first selected item, since Outlook collections are 1-based.
                    // An empty selection, a missing explorer or a first item that is not a
                    // MailItem throws, and the catch sets emailSelected to false, so selecting a
                    // contact also gets the "select an email" message.
                    emailSelected = OutlookApp.ActiveExplorer().Selection.Count > 0;
                    mail = (Outlook.MailItem) OutlookApp.ActiveExplorer().Selection.Item(1);
                }
                catch
                {
                    emailSelected = false;
                }

                if ( !emailSelected )
                {
                    MessageBox.Show("Bitte wählen Sie eine Ansicht mit einer Auflistung von Emails aus, " +
                                        Environment.NewLine +
                                        "und selektieren Sie eine EMail."
                                        );
                    return;
                }
                    

                if (OutlookApp.ActiveExplorer().Selection.Count > 0 )
                {
                    // Compares the lowercased OlObjectClass name with "olmail"; an item of any
                    // other class gets a message instead of the form.
                    if (mail != null  && !mail.Class.ToString().ToLower().Equals("olmail"))
                    {
                        MessageBox.Show("Keine EMail ausgewählt.");
                    }
                    else
                    {
                        // Opens the applicant form modally for the selected mail.
                        Form f = new frmBewerber(mail);
                        f.ShowDialog();
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are reported here with a null owner, so they never reach the try blocks
                // in the ribbon and command-bar wrappers.
                Config.ShowError(null, ex);
            }
        }

        /// <summary>
        /// Forwards to the context-menu handler so that all three buttons behave alike; sender,
        /// control and pressed are ignored.
        /// </summary>
        private void btnRibbon_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            try
            {
                btnContext_Click(null);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same forwarding as the ribbon button, for the classic command bar.
        /// </summary>
        private void btnCommandBar_Click(object sender)
        {
            try
            {
                btnContext_Click(null);
            }
            catch
            {

            }
        }
    }
}

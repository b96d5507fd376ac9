namespace BewerbungAddin
{
    partial class frmBewerber
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem1 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem2 = new Janus.Windows.EditControls.UIComboBoxItem();
            Janus.Windows.GridEX.GridEXLayout grdApplication_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBewerber));
            Janus.Windows.GridEX.GridEXLayout grdMandant_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdMandantOld_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdBewerber_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdAttach_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.TabApplicants = new System.Windows.Forms.TabControl();
            this.pagNew = new System.Windows.Forms.TabPage();
            this.lblNr = new System.Windows.Forms.Label();
            this.txtNr = new System.Windows.Forms.TextBox();
            this.btnPossibleExisting = new Janus.Windows.EditControls.UIButton();
            this.chkAktiv = new System.Windows.Forms.CheckBox();
            this.chkInaktiv = new System.Windows.Forms.CheckBox();
            this.cmbSex = new Janus.Windows.EditControls.UIComboBox();
            this.grdApplication = new Janus.Windows.GridEX.GridEX();
            this.colAusschreibungenBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.grdMandant = new Janus.Windows.GridEX.GridEX();
            this.colMandantBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtNewEmail = new System.Windows.Forms.TextBox();
            this.txtNewFirstName = new System.Windows.Forms.TextBox();
            this.txtNewName = new System.Windows.Forms.TextBox();
            this.lblNewEmail = new System.Windows.Forms.Label();
            this.lblNewFirstName = new System.Windows.Forms.Label();
            this.lblNewName = new System.Windows.Forms.Label();
            this.lblNewData = new System.Windows.Forms.Label();
            this.lblNewApplication = new System.Windows.Forms.Label();
            this.lblNewMandant = new System.Windows.Forms.Label();
            this.tabOldApplicant = new System.Windows.Forms.TabPage();
            this.btnSetEmail = new Janus.Windows.EditControls.UIButton();
            this.lblOldBewerber = new System.Windows.Forms.Label();
            this.grdMandantOld = new Janus.Windows.GridEX.GridEX();
            this.txtOldEmail = new System.Windows.Forms.TextBox();
            this.lblOldEmail = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblOldMandant = new System.Windows.Forms.Label();
            this.grdBewerber = new Janus.Windows.GridEX.GridEX();
            this.colBewerberBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblAttachments = new System.Windows.Forms.Label();
            this.grdAttach = new Janus.Windows.GridEX.GridEX();
            this.btnConfig = new Janus.Windows.EditControls.UIButton();
            this.btnCancelation = new Janus.Windows.EditControls.UIButton();
            this.btnOK = new Janus.Windows.EditControls.UIButton();
            this.btnError = new Janus.Windows.EditControls.UIButton();
            this.TabApplicants.SuspendLayout();
            this.pagNew.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdApplication)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colAusschreibungenBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMandant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colMandantBindingSource)).BeginInit();
            this.tabOldApplicant.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMandantOld)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdBewerber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colBewerberBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAttach)).BeginInit();
            this.SuspendLayout();
            // 
            // TabApplicants
            // 
            this.TabApplicants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabApplicants.Controls.Add(this.pagNew);
            this.TabApplicants.Controls.Add(this.tabOldApplicant);
            this.TabApplicants.Location = new System.Drawing.Point(12, 9);
            this.TabApplicants.Name = "TabApplicants";
            this.TabApplicants.SelectedIndex = 0;
            this.TabApplicants.Size = new System.Drawing.Size(572, 376);
            this.TabApplicants.TabIndex = 0;
            this.TabApplicants.SelectedIndexChanged += new System.EventHandler(this.TabApplicants_SelectedIndexChanged);
            // 
            // pagNew
            // 
            this.pagNew.Controls.Add(this.btnError);
            this.pagNew.Controls.Add(this.lblNr);
            this.pagNew.Controls.Add(this.txtNr);
            this.pagNew.Controls.Add(this.btnPossibleExisting);
            this.pagNew.Controls.Add(this.chkAktiv);
            this.pagNew.Controls.Add(this.chkInaktiv);
            this.pagNew.Controls.Add(this.cmbSex);
            this.pagNew.Controls.Add(this.grdApplication);
            this.pagNew.Controls.Add(this.grdMandant);
            this.pagNew.Controls.Add(this.txtNewEmail);
            this.pagNew.Controls.Add(this.txtNewFirstName);
            this.pagNew.Controls.Add(this.txtNewName);
            this.pagNew.Controls.Add(this.lblNewEmail);
            this.pagNew.Controls.Add(this.lblNewFirstName);
            this.pagNew.Controls.Add(this.lblNewName);
            this.pagNew.Controls.Add(this.lblNewData);
            this.pagNew.Controls.Add(this.lblNewApplication);
            this.pagNew.Controls.Add(this.lblNewMandant);
            this.pagNew.Location = new System.Drawing.Point(4, 22);
            this.pagNew.Name = "pagNew";
            this.pagNew.Padding = new System.Windows.Forms.Padding(3);
            this.pagNew.Size = new System.Drawing.Size(564, 350);
            this.pagNew.TabIndex = 0;
            this.pagNew.Text = "Neuer Bewerber";
            this.pagNew.UseVisualStyleBackColor = true;
            // 
            // lblNr
            // 
            this.lblNr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNr.AutoSize = true;
            this.lblNr.Location = new System.Drawing.Point(11, 245);
            this.lblNr.Name = "lblNr";
            this.lblNr.Size = new System.Drawing.Size(69, 13);
            this.lblNr.TabIndex = 25;
            this.lblNr.Text = "Bewerber-Nr:";
            // 
            // txtNr
            // 
            this.txtNr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNr.Location = new System.Drawing.Point(123, 242);
            this.txtNr.Name = "txtNr";
            this.txtNr.Size = new System.Drawing.Size(80, 20);
            this.txtNr.TabIndex = 24;
            // 
            // btnPossibleExisting
            // 
            this.btnPossibleExisting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPossibleExisting.HighlightActiveButton = false;
            this.btnPossibleExisting.Location = new System.Drawing.Point(463, 269);
            this.btnPossibleExisting.Name = "btnPossibleExisting";
            this.btnPossibleExisting.ShowFocusRectangle = false;
            this.btnPossibleExisting.Size = new System.Drawing.Size(89, 72);
            this.btnPossibleExisting.TabIndex = 23;
            this.btnPossibleExisting.Text = "Abbrechen";
            this.btnPossibleExisting.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnPossibleExisting.Click += new System.EventHandler(this.btnPossibleExisting_Click);
            // 
            // chkAktiv
            // 
            this.chkAktiv.AutoSize = true;
            this.chkAktiv.Checked = true;
            this.chkAktiv.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAktiv.Location = new System.Drawing.Point(53, 113);
            this.chkAktiv.Name = "chkAktiv";
            this.chkAktiv.Size = new System.Drawing.Size(56, 17);
            this.chkAktiv.TabIndex = 15;
            this.chkAktiv.Text = "Aktive";
            this.chkAktiv.UseVisualStyleBackColor = true;
            this.chkAktiv.CheckedChanged += new System.EventHandler(this.chkAktiv_CheckedChanged);
            // 
            // chkInaktiv
            // 
            this.chkInaktiv.AutoSize = true;
            this.chkInaktiv.Location = new System.Drawing.Point(53, 136);
            this.chkInaktiv.Name = "chkInaktiv";
            this.chkInaktiv.Size = new System.Drawing.Size(64, 17);
            this.chkInaktiv.TabIndex = 14;
            this.chkInaktiv.Text = "Inaktive";
            this.chkInaktiv.UseVisualStyleBackColor = true;
            this.chkInaktiv.CheckedChanged += new System.EventHandler(this.chkInaktiv_CheckedChanged);
            // 
            // cmbSex
            // 
            this.cmbSex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbSex.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            uiComboBoxItem1.FormatStyle.Alpha = 0;
            uiComboBoxItem1.IsSeparator = false;
            uiComboBoxItem1.Text = "Frau";
            uiComboBoxItem1.Value = 0;
            uiComboBoxItem2.FormatStyle.Alpha = 0;
            uiComboBoxItem2.IsSeparator = false;
            uiComboBoxItem2.Text = "Herr";
            uiComboBoxItem2.Value = 1;
            this.cmbSex.Items.AddRange(new Janus.Windows.EditControls.UIComboBoxItem[] {
            uiComboBoxItem1,
            uiComboBoxItem2});
            this.cmbSex.Location = new System.Drawing.Point(123, 268);
            this.cmbSex.Name = "cmbSex";
            this.cmbSex.SelectedIndex = 0;
            this.cmbSex.Size = new System.Drawing.Size(80, 20);
            this.cmbSex.TabIndex = 13;
            this.cmbSex.Text = "Frau";
            // 
            // grdApplication
            // 
            this.grdApplication.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdApplication.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdApplication.ColumnAutoResize = true;
            this.grdApplication.DataSource = this.colAusschreibungenBindingSource;
            grdApplication_DesignTimeLayout.LayoutString = resources.GetString("grdApplication_DesignTimeLayout.LayoutString");
            this.grdApplication.DesignTimeLayout = grdApplication_DesignTimeLayout;
            this.grdApplication.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdApplication.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
            this.grdApplication.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.grdApplication.GroupByBoxVisible = false;
            this.grdApplication.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.grdApplication.Location = new System.Drawing.Point(123, 88);
            this.grdApplication.Name = "grdApplication";
            this.grdApplication.Size = new System.Drawing.Size(429, 123);
            this.grdApplication.TabIndex = 12;
            // 
            // colAusschreibungenBindingSource
            // 
            this.colAusschreibungenBindingSource.AllowNew = false;
            this.colAusschreibungenBindingSource.DataSource = typeof(BewerbungAddin.Classes.clsAusschreibung);
            // 
            // grdMandant
            // 
            this.grdMandant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMandant.ColumnAutoResize = true;
            this.grdMandant.DataSource = this.colMandantBindingSource;
            grdMandant_DesignTimeLayout.LayoutString = resources.GetString("grdMandant_DesignTimeLayout.LayoutString");
            this.grdMandant.DesignTimeLayout = grdMandant_DesignTimeLayout;
            this.grdMandant.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
            this.grdMandant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdMandant.GroupByBoxVisible = false;
            this.grdMandant.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.grdMandant.Location = new System.Drawing.Point(123, 12);
            this.grdMandant.Name = "grdMandant";
            this.grdMandant.Size = new System.Drawing.Size(429, 70);
            this.grdMandant.TabIndex = 11;
            this.grdMandant.SelectionChanged += new System.EventHandler(this.grdMandant_SelectionChanged);
            // 
            // colMandantBindingSource
            // 
            this.colMandantBindingSource.AllowNew = false;
            this.colMandantBindingSource.DataSource = typeof(BewerbungAddin.Classes.clsMandant);
            // 
            // txtNewEmail
            // 
            this.txtNewEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNewEmail.Location = new System.Drawing.Point(123, 321);
            this.txtNewEmail.Name = "txtNewEmail";
            this.txtNewEmail.Size = new System.Drawing.Size(320, 20);
            this.txtNewEmail.TabIndex = 10;
            this.txtNewEmail.TextChanged += new System.EventHandler(this.txtNewEmail_TextChanged);
            // 
            // txtNewFirstName
            // 
            this.txtNewFirstName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNewFirstName.Location = new System.Drawing.Point(123, 295);
            this.txtNewFirstName.Name = "txtNewFirstName";
            this.txtNewFirstName.Size = new System.Drawing.Size(320, 20);
            this.txtNewFirstName.TabIndex = 9;
            this.txtNewFirstName.TextChanged += new System.EventHandler(this.txtNewFirstName_TextChanged);
            // 
            // txtNewName
            // 
            this.txtNewName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNewName.Location = new System.Drawing.Point(209, 269);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new System.Drawing.Size(234, 20);
            this.txtNewName.TabIndex = 8;
            this.txtNewName.TextChanged += new System.EventHandler(this.txtNewName_TextChanged);
            // 
            // lblNewEmail
            // 
            this.lblNewEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNewEmail.AutoSize = true;
            this.lblNewEmail.Location = new System.Drawing.Point(11, 324);
            this.lblNewEmail.Name = "lblNewEmail";
            this.lblNewEmail.Size = new System.Drawing.Size(35, 13);
            this.lblNewEmail.TabIndex = 7;
            this.lblNewEmail.Text = "Email:";
            // 
            // lblNewFirstName
            // 
            this.lblNewFirstName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNewFirstName.AutoSize = true;
            this.lblNewFirstName.Location = new System.Drawing.Point(11, 298);
            this.lblNewFirstName.Name = "lblNewFirstName";
            this.lblNewFirstName.Size = new System.Drawing.Size(52, 13);
            this.lblNewFirstName.TabIndex = 6;
            this.lblNewFirstName.Text = "Vorname:";
            // 
            // lblNewName
            // 
            this.lblNewName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNewName.AutoSize = true;
            this.lblNewName.Location = new System.Drawing.Point(11, 272);
            this.lblNewName.Name = "lblNewName";
            this.lblNewName.Size = new System.Drawing.Size(38, 13);
            this.lblNewName.TabIndex = 5;
            this.lblNewName.Text = "Name:";
            // 
            // lblNewData
            // 
            this.lblNewData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNewData.AutoSize = true;
            this.lblNewData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewData.Location = new System.Drawing.Point(11, 214);
            this.lblNewData.Name = "lblNewData";
            this.lblNewData.Size = new System.Drawing.Size(169, 13);
            this.lblNewData.TabIndex = 4;
            this.lblNewData.Text = "Erfassungsdaten (Vorschlag)";
            // 
            // lblNewApplication
            // 
            this.lblNewApplication.AutoSize = true;
            this.lblNewApplication.Location = new System.Drawing.Point(11, 88);
            this.lblNewApplication.Name = "lblNewApplication";
            this.lblNewApplication.Size = new System.Drawing.Size(92, 13);
            this.lblNewApplication.TabIndex = 2;
            this.lblNewApplication.Text = "Ausschreibungen:";
            // 
            // lblNewMandant
            // 
            this.lblNewMandant.AutoSize = true;
            this.lblNewMandant.Location = new System.Drawing.Point(11, 12);
            this.lblNewMandant.Name = "lblNewMandant";
            this.lblNewMandant.Size = new System.Drawing.Size(52, 13);
            this.lblNewMandant.TabIndex = 1;
            this.lblNewMandant.Text = "Mandant:";
            // 
            // tabOldApplicant
            // 
            this.tabOldApplicant.Controls.Add(this.btnSetEmail);
            this.tabOldApplicant.Controls.Add(this.lblOldBewerber);
            this.tabOldApplicant.Controls.Add(this.grdMandantOld);
            this.tabOldApplicant.Controls.Add(this.txtOldEmail);
            this.tabOldApplicant.Controls.Add(this.lblOldEmail);
            this.tabOldApplicant.Controls.Add(this.label2);
            this.tabOldApplicant.Controls.Add(this.lblOldMandant);
            this.tabOldApplicant.Controls.Add(this.grdBewerber);
            this.tabOldApplicant.Location = new System.Drawing.Point(4, 22);
            this.tabOldApplicant.Name = "tabOldApplicant";
            this.tabOldApplicant.Padding = new System.Windows.Forms.Padding(3);
            this.tabOldApplicant.Size = new System.Drawing.Size(564, 350);
            this.tabOldApplicant.TabIndex = 1;
            this.tabOldApplicant.Text = "Vorhandener Bewerber";
            this.tabOldApplicant.UseVisualStyleBackColor = true;
            // 
            // btnSetEmail
            // 
            this.btnSetEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetEmail.HighlightActiveButton = false;
            this.btnSetEmail.Location = new System.Drawing.Point(123, 310);
            this.btnSetEmail.Name = "btnSetEmail";
            this.btnSetEmail.ShowFocusRectangle = false;
            this.btnSetEmail.Size = new System.Drawing.Size(429, 28);
            this.btnSetEmail.TabIndex = 20;
            this.btnSetEmail.Text = "\"\" als EMail übernehmen";
            this.btnSetEmail.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnSetEmail.Click += new System.EventHandler(this.btnSetEmail_Click);
            // 
            // lblOldBewerber
            // 
            this.lblOldBewerber.AutoSize = true;
            this.lblOldBewerber.Location = new System.Drawing.Point(11, 88);
            this.lblOldBewerber.Name = "lblOldBewerber";
            this.lblOldBewerber.Size = new System.Drawing.Size(55, 13);
            this.lblOldBewerber.TabIndex = 19;
            this.lblOldBewerber.Text = "Bewerber:";
            // 
            // grdMandantOld
            // 
            this.grdMandantOld.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdMandantOld.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMandantOld.ColumnAutoResize = true;
            this.grdMandantOld.DataSource = this.colMandantBindingSource;
            grdMandantOld_DesignTimeLayout.LayoutString = resources.GetString("grdMandantOld_DesignTimeLayout.LayoutString");
            this.grdMandantOld.DesignTimeLayout = grdMandantOld_DesignTimeLayout;
            this.grdMandantOld.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
            this.grdMandantOld.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdMandantOld.GroupByBoxVisible = false;
            this.grdMandantOld.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.grdMandantOld.Location = new System.Drawing.Point(123, 12);
            this.grdMandantOld.Name = "grdMandantOld";
            this.grdMandantOld.Size = new System.Drawing.Size(429, 70);
            this.grdMandantOld.TabIndex = 17;
            this.grdMandantOld.SelectionChanged += new System.EventHandler(this.grdMandantOld_SelectionChanged);
            // 
            // txtOldEmail
            // 
            this.txtOldEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOldEmail.Location = new System.Drawing.Point(123, 284);
            this.txtOldEmail.Name = "txtOldEmail";
            this.txtOldEmail.Size = new System.Drawing.Size(320, 20);
            this.txtOldEmail.TabIndex = 9;
            // 
            // lblOldEmail
            // 
            this.lblOldEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblOldEmail.AutoSize = true;
            this.lblOldEmail.Location = new System.Drawing.Point(11, 287);
            this.lblOldEmail.Name = "lblOldEmail";
            this.lblOldEmail.Size = new System.Drawing.Size(35, 13);
            this.lblOldEmail.TabIndex = 8;
            this.lblOldEmail.Text = "Email:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(11, 259);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Erfassungsdaten";
            // 
            // lblOldMandant
            // 
            this.lblOldMandant.AutoSize = true;
            this.lblOldMandant.Location = new System.Drawing.Point(11, 12);
            this.lblOldMandant.Name = "lblOldMandant";
            this.lblOldMandant.Size = new System.Drawing.Size(52, 13);
            this.lblOldMandant.TabIndex = 3;
            this.lblOldMandant.Text = "Mandant:";
            // 
            // grdBewerber
            // 
            this.grdBewerber.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdBewerber.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdBewerber.ColumnAutoResize = true;
            this.grdBewerber.DataSource = this.colBewerberBindingSource;
            grdBewerber_DesignTimeLayout.LayoutString = resources.GetString("grdBewerber_DesignTimeLayout.LayoutString");
            this.grdBewerber.DesignTimeLayout = grdBewerber_DesignTimeLayout;
            this.grdBewerber.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdBewerber.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
            this.grdBewerber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.grdBewerber.GroupByBoxVisible = false;
            this.grdBewerber.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.grdBewerber.Location = new System.Drawing.Point(123, 88);
            this.grdBewerber.Name = "grdBewerber";
            this.grdBewerber.Size = new System.Drawing.Size(429, 161);
            this.grdBewerber.TabIndex = 18;
            this.grdBewerber.SelectionChanged += new System.EventHandler(this.grdBewerber_SelectionChanged);
            // 
            // colBewerberBindingSource
            // 
            this.colBewerberBindingSource.AllowNew = false;
            this.colBewerberBindingSource.DataSource = typeof(BewerbungAddin.Classes.Bewerberdaten);
            // 
            // lblAttachments
            // 
            this.lblAttachments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAttachments.AutoSize = true;
            this.lblAttachments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAttachments.Location = new System.Drawing.Point(27, 388);
            this.lblAttachments.Name = "lblAttachments";
            this.lblAttachments.Size = new System.Drawing.Size(126, 13);
            this.lblAttachments.TabIndex = 13;
            this.lblAttachments.Text = "verfügbare Anhänge:";
            // 
            // grdAttach
            // 
            this.grdAttach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdAttach.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.grdAttach.ColumnAutoResize = true;
            grdAttach_DesignTimeLayout.LayoutString = resources.GetString("grdAttach_DesignTimeLayout.LayoutString");
            this.grdAttach.DesignTimeLayout = grdAttach_DesignTimeLayout;
            this.grdAttach.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
            this.grdAttach.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.grdAttach.GroupByBoxVisible = false;
            this.grdAttach.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.grdAttach.Location = new System.Drawing.Point(30, 411);
            this.grdAttach.Name = "grdAttach";
            this.grdAttach.Size = new System.Drawing.Size(538, 94);
            this.grdAttach.TabIndex = 13;
            this.grdAttach.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdAttach_CellEdited);
            // 
            // btnConfig
            // 
            this.btnConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnConfig.HighlightActiveButton = false;
            this.btnConfig.Location = new System.Drawing.Point(12, 516);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.ShowFocusRectangle = false;
            this.btnConfig.Size = new System.Drawing.Size(141, 23);
            this.btnConfig.TabIndex = 21;
            this.btnConfig.Text = "Einstellungen";
            this.btnConfig.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // btnCancelation
            // 
            this.btnCancelation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelation.HighlightActiveButton = false;
            this.btnCancelation.Location = new System.Drawing.Point(456, 516);
            this.btnCancelation.Name = "btnCancelation";
            this.btnCancelation.ShowFocusRectangle = false;
            this.btnCancelation.Size = new System.Drawing.Size(127, 23);
            this.btnCancelation.TabIndex = 22;
            this.btnCancelation.Text = "Abbrechen";
            this.btnCancelation.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnCancelation.Click += new System.EventHandler(this.btnCancelation_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.HighlightActiveButton = false;
            this.btnOK.Location = new System.Drawing.Point(257, 516);
            this.btnOK.Name = "btnOK";
            this.btnOK.ShowFocusRectangle = false;
            this.btnOK.Size = new System.Drawing.Size(193, 23);
            this.btnOK.TabIndex = 23;
            this.btnOK.Text = "OK";
            this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnError
            // 
            this.btnError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnError.HighlightActiveButton = false;
            this.btnError.Location = new System.Drawing.Point(447, 269);
            this.btnError.Name = "btnError";
            this.btnError.ShowFocusRectangle = false;
            this.btnError.Size = new System.Drawing.Size(12, 20);
            this.btnError.TabIndex = 24;
            this.btnError.Text = "?";
            this.btnError.Visible = false;
            this.btnError.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // frmBewerber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(596, 548);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancelation);
            this.Controls.Add(this.btnConfig);
            this.Controls.Add(this.TabApplicants);
            this.Controls.Add(this.lblAttachments);
            this.Controls.Add(this.grdAttach);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(612, 586);
            this.Name = "frmBewerber";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bewerber";
            this.Shown += new System.EventHandler(this.frmBewerber_Shown);
            this.TabApplicants.ResumeLayout(false);
            this.pagNew.ResumeLayout(false);
            this.pagNew.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdApplication)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colAusschreibungenBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMandant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colMandantBindingSource)).EndInit();
            this.tabOldApplicant.ResumeLayout(false);
            this.tabOldApplicant.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMandantOld)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdBewerber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colBewerberBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAttach)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl TabApplicants;
        private System.Windows.Forms.TabPage pagNew;
        private System.Windows.Forms.TabPage tabOldApplicant;
        private System.Windows.Forms.Label lblNewFirstName;
        private System.Windows.Forms.Label lblNewName;
        private System.Windows.Forms.Label lblNewData;
        private System.Windows.Forms.Label lblNewApplication;
        private System.Windows.Forms.Label lblNewMandant;
        private System.Windows.Forms.Label lblNewEmail;
        private System.Windows.Forms.TextBox txtNewEmail;
        private System.Windows.Forms.TextBox txtNewFirstName;
        private System.Windows.Forms.TextBox txtNewName;
        private System.Windows.Forms.Label lblAttachments;
        private System.Windows.Forms.Label lblOldMandant;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtOldEmail;
        private System.Windows.Forms.Label lblOldEmail;
        private Janus.Windows.GridEX.GridEX grdMandant;
        private Janus.Windows.GridEX.GridEX grdApplication;
        private Janus.Windows.GridEX.GridEX grdAttach;
        private Janus.Windows.GridEX.GridEX grdMandantOld;
        private Janus.Windows.GridEX.GridEX grdBewerber;
        private System.Windows.Forms.Label lblOldBewerber;
        private Janus.Windows.EditControls.UIButton btnSetEmail;
        private Janus.Windows.EditControls.UIButton btnConfig;
        private Janus.Windows.EditControls.UIButton btnCancelation;
        private Janus.Windows.EditControls.UIButton btnOK;
        private Janus.Windows.EditControls.UIComboBox cmbSex;
        private System.Windows.Forms.CheckBox chkAktiv;
        private System.Windows.Forms.CheckBox chkInaktiv;
        public System.Windows.Forms.BindingSource colMandantBindingSource;
        public System.Windows.Forms.BindingSource colAusschreibungenBindingSource;
        public System.Windows.Forms.BindingSource colBewerberBindingSource;
        private Janus.Windows.EditControls.UIButton btnPossibleExisting;
        private System.Windows.Forms.Label lblNr;
        private System.Windows.Forms.TextBox txtNr;
        private Janus.Windows.EditControls.UIButton btnError;
    }
}

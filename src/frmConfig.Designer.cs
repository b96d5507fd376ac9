using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BewerbungAddin
{
	public class frmConfig : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code


		public frmConfig()
		{
			InitializeComponent();
			RefreshConfig();
		}
		private System.Windows.Forms.ListBox lstServer;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.RadioButton optStandardApi;
		private System.Windows.Forms.RadioButton optUserdefinedApi;
		private System.Windows.Forms.Label lblStandardApi;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.GroupBox grpData;
		private System.Windows.Forms.RadioButton optLogin;
		private System.Windows.Forms.RadioButton optNTAuth;
		private System.Windows.Forms.GroupBox grpDatabase;
		private Janus.Windows.EditControls.UIButton btnCancel;
		private Janus.Windows.EditControls.UIButton btnOK;
		private Janus.Windows.EditControls.UIButton btnTest;

		private System.Windows.Forms.TextBox txtUserdefinedApi;

		private Janus.Windows.EditControls.UIButton btnRefresh;
		private bool InRefresh;

		private void RefreshConfig()
		{
			InRefresh = true;
			try
			{
				switch (Config.CurrentConfig.NtAuth)
				{
					case true:
						optNTAuth.Checked = true;
						txtPassword.Visible = false;
						lblPassword.Visible = false;
						txtUserName.Visible = false;
						lblUserName.Visible = false;
						break;
					default:
						optLogin.Checked = true;
						txtPassword.Visible = true;
						lblPassword.Visible = true;
						txtUserName.Visible = true;
						lblUserName.Visible = true;
						break;
				}

				if (Config.CurrentConfig.UseLocalApi)
				{
					optStandardApi.Checked = true;
				}
				else
				{
					optUserdefinedApi.Checked = true;
				}


				txtPassword.Text = Config.CurrentConfig.Password;
				txtUserName.Text = Config.CurrentConfig.Username;

				txtUserdefinedApi.Text = Config.CurrentConfig.UrlApi;

				btnRefresh_Click(null, null);
			}
			catch (Exception)
			{
				//Configuration is wrong
			}

			InRefresh = false;

		}
		private System.Collections.Generic.IEnumerable<Api.XConnectionSettings> ListDbsFromApi;

		private void GetData()
		{
			if (InRefresh == false)
			{
				Config.CurrentConfig.UseLocalApi = optStandardApi.Checked;
				Config.CurrentConfig.NtAuth = optNTAuth.Checked;
				Config.CurrentConfig.UrlApi = txtUserdefinedApi.Text;
				Config.CurrentConfig.Username = txtUserName.Text;
				Config.CurrentConfig.Password = txtPassword.Text;

				if (ListDbsFromApi != null && lstServer.SelectedItem != null)
				{
					var item = ListDbsFromApi.FirstOrDefault(x => x.Name == lstServer.Text);
					if (item != null)
					{
						Config.CurrentConfig.DatabaseGuidApi = item.Key;
						Config.CurrentConfig.Database = item.Database;
						Config.CurrentConfig.SqlServer = item.Server;
					}

				}

				RefreshConfig();
			}
		}

		private void chkSave_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			GetData();
		}

		private void optUserdefinedApi_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			GetData();
		}

		private void optStandardApi_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			GetData();
		}

		private void txtUserName_TextChanged(System.Object sender, System.EventArgs e)
		{
			GetData();
		}

		private void txtPassword_TextChanged(System.Object sender, System.EventArgs e)
		{
			GetData();
		}

		private void lstServer_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			GetData();
		}

		private void optNTAuth_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			GetData();
		}

		private void optLogin_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			GetData();
		}

		private void btnOK_Click(System.Object sender, System.EventArgs e)
		{
			GetData();

			BewerbungAddin.Config.SaveConfig();
			this.Close();
		}

		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnTest_Click(System.Object sender, System.EventArgs e)
		{
			GetData();

			SqlTest test = new SqlTest(BewerbungAddin.Config.SqlConnection);
			string error = "";
			int userId = 0;
			if (test.Test(BewerbungAddin.Config.CurrentConfig.NtAuth, BewerbungAddin.Config.CurrentConfig.Username, out error, out userId))
			{
				MessageBox.Show("Verbindung erfolgreich hergestellt", "Test");
			}
			else
			{
				MessageBox.Show("Verbindung konnte nicht hergestellt werden" + Environment.NewLine + error, "Fehler bei Verbindung mit SQL Server", MessageBoxButtons.OK);
			}
		}


		private void btnRefresh_Click(object sender, EventArgs e)
		{
			GetData();
			lstServer.Items.Clear();

			var url = Api.Api.GetLocalApiUrl();
			if (Config.CurrentConfig.UseLocalApi == false)
			{
				url = Config.CurrentConfig.UrlApi;
			}

			ListDbsFromApi = Api.Api.GetCompleteDbListFromApi(url);

			foreach (Api.XConnectionSettings item in ListDbsFromApi)
			{
				lstServer.Items.Add(item.Name);

				if (item.Key == Config.CurrentConfig.DatabaseGuidApi)
				{
					lstServer.SelectedIndex = lstServer.Items.Count - 1;
				}

			}
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]private void InitializeComponent()
		{
			this.lstServer = new System.Windows.Forms.ListBox();
			this.lblServer = new System.Windows.Forms.Label();
			this.optStandardApi = new System.Windows.Forms.RadioButton();
			this.optUserdefinedApi = new System.Windows.Forms.RadioButton();
			this.lblStandardApi = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.grpData = new System.Windows.Forms.GroupBox();
			this.optLogin = new System.Windows.Forms.RadioButton();
			this.optNTAuth = new System.Windows.Forms.RadioButton();
			this.grpDatabase = new System.Windows.Forms.GroupBox();
			this.btnRefresh = new Janus.Windows.EditControls.UIButton();
			this.txtUserdefinedApi = new System.Windows.Forms.TextBox();
			this.btnCancel = new Janus.Windows.EditControls.UIButton();
			this.btnOK = new Janus.Windows.EditControls.UIButton();
			this.btnTest = new Janus.Windows.EditControls.UIButton();
			this.grpData.SuspendLayout();
			this.grpDatabase.SuspendLayout();
			this.SuspendLayout();
			//
			//lstServer
			//
			this.lstServer.FormattingEnabled = true;
			this.lstServer.Location = new System.Drawing.Point(55, 132);
			this.lstServer.Name = "lstServer";
			this.lstServer.Size = new System.Drawing.Size(269, 69);
			this.lstServer.TabIndex = 4;
			this.lstServer.SelectedIndexChanged += new System.EventHandler(this.lstServer_SelectedIndexChanged);
			//
			//lblServer
			//
			this.lblServer.AutoSize = true;
			this.lblServer.Location = new System.Drawing.Point(17, 116);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(186, 13);
			this.lblServer.TabIndex = 3;
			this.lblServer.Text = "Bitte wählen Sie eine Verbindung aus:";
			//
			//optStandardApi
			//
			this.optStandardApi.AutoSize = true;
			this.optStandardApi.Location = new System.Drawing.Point(20, 19);
			this.optStandardApi.Name = "optStandardApi";
			this.optStandardApi.Size = new System.Drawing.Size(216, 17);
			this.optStandardApi.TabIndex = 1;
			this.optStandardApi.TabStop = true;
			this.optStandardApi.Text = "Standard-Api (Service auf dem Rechner)";
			this.optStandardApi.UseVisualStyleBackColor = true;
			this.optStandardApi.CheckedChanged += new System.EventHandler(this.optStandardApi_CheckedChanged);
			//
			//optUserdefinedApi
			//
			this.optUserdefinedApi.AutoSize = true;
			this.optUserdefinedApi.Location = new System.Drawing.Point(20, 70);
			this.optUserdefinedApi.Name = "optUserdefinedApi";
			this.optUserdefinedApi.Size = new System.Drawing.Size(127, 17);
			this.optUserdefinedApi.TabIndex = 2;
			this.optUserdefinedApi.TabStop = true;
			this.optUserdefinedApi.Text = "benutzerdefinierte Api";
			this.optUserdefinedApi.UseVisualStyleBackColor = true;
			this.optUserdefinedApi.CheckedChanged += new System.EventHandler(this.optUserdefinedApi_CheckedChanged);
			//
			//lblStandardApi
			//
			this.lblStandardApi.AutoSize = true;
			this.lblStandardApi.Location = new System.Drawing.Point(52, 39);
			this.lblStandardApi.Name = "lblStandardApi";
			this.lblStandardApi.Size = new System.Drawing.Size(113, 13);
			this.lblStandardApi.TabIndex = 7;
			this.lblStandardApi.Text = "http://localhost:33034";
			//
			//lblUserName
			//
			this.lblUserName.AutoSize = true;
			this.lblUserName.Location = new System.Drawing.Point(44, 78);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(78, 13);
			this.lblUserName.TabIndex = 9;
			this.lblUserName.Text = "Benutzername:";
			//
			//lblPassword
			//
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(44, 104);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(53, 13);
			this.lblPassword.TabIndex = 10;
			this.lblPassword.Text = "Passwort:";
			//
			//txtUserName
			//
			this.txtUserName.Location = new System.Drawing.Point(156, 75);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(225, 20);
			this.txtUserName.TabIndex = 7;
			this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
			//
			//txtPassword
			//
			this.txtPassword.Location = new System.Drawing.Point(156, 101);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(225, 20);
			this.txtPassword.TabIndex = 8;
			this.txtPassword.UseSystemPasswordChar = true;
			this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
			//
			//grpData
			//
			this.grpData.Controls.Add(this.optLogin);
			this.grpData.Controls.Add(this.optNTAuth);
			this.grpData.Controls.Add(this.txtPassword);
			this.grpData.Controls.Add(this.txtUserName);
			this.grpData.Controls.Add(this.lblPassword);
			this.grpData.Controls.Add(this.lblUserName);
			this.grpData.Location = new System.Drawing.Point(12, 239);
			this.grpData.Name = "grpData";
			this.grpData.Size = new System.Drawing.Size(401, 136);
			this.grpData.TabIndex = 15;
			this.grpData.TabStop = false;
			this.grpData.Text = "Verbindungsdaten";
			//
			//optLogin
			//
			this.optLogin.AutoSize = true;
			this.optLogin.Location = new System.Drawing.Point(20, 51);
			this.optLogin.Name = "optLogin";
			this.optLogin.Size = new System.Drawing.Size(123, 17);
			this.optLogin.TabIndex = 6;
			this.optLogin.TabStop = true;
			this.optLogin.Text = "per Login / Passwort";
			this.optLogin.UseVisualStyleBackColor = true;
			this.optLogin.CheckedChanged += new System.EventHandler(this.optLogin_CheckedChanged);
			//
			//optNTAuth
			//
			this.optNTAuth.AutoSize = true;
			this.optNTAuth.Location = new System.Drawing.Point(20, 19);
			this.optNTAuth.Name = "optNTAuth";
			this.optNTAuth.Size = new System.Drawing.Size(121, 17);
			this.optNTAuth.TabIndex = 5;
			this.optNTAuth.TabStop = true;
			this.optNTAuth.Text = "NT Authentifizierung";
			this.optNTAuth.UseVisualStyleBackColor = true;
			this.optNTAuth.CheckedChanged += new System.EventHandler(this.optNTAuth_CheckedChanged);
			//
			//grpDatabase
			//
			this.grpDatabase.Controls.Add(this.btnRefresh);
			this.grpDatabase.Controls.Add(this.txtUserdefinedApi);
			this.grpDatabase.Controls.Add(this.lblStandardApi);
			this.grpDatabase.Controls.Add(this.optUserdefinedApi);
			this.grpDatabase.Controls.Add(this.optStandardApi);
			this.grpDatabase.Controls.Add(this.lblServer);
			this.grpDatabase.Controls.Add(this.lstServer);
			this.grpDatabase.Location = new System.Drawing.Point(12, 10);
			this.grpDatabase.Name = "grpDatabase";
			this.grpDatabase.Size = new System.Drawing.Size(401, 214);
			this.grpDatabase.TabIndex = 16;
			this.grpDatabase.TabStop = false;
			this.grpDatabase.Text = "Datenbankeinstellungen";
			//
			//btnRefresh
			//
			this.btnRefresh.HighlightActiveButton = false;
			this.btnRefresh.Location = new System.Drawing.Point(330, 132);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.ShowFocusRectangle = false;
			this.btnRefresh.Size = new System.Drawing.Size(65, 23);
			this.btnRefresh.TabIndex = 11;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			//
			//txtUserdefinedApi
			//
			this.txtUserdefinedApi.Location = new System.Drawing.Point(55, 93);
			this.txtUserdefinedApi.Name = "txtUserdefinedApi";
			this.txtUserdefinedApi.Size = new System.Drawing.Size(225, 20);
			this.txtUserdefinedApi.TabIndex = 3;
			//
			//btnCancel
			//
			this.btnCancel.HighlightActiveButton = false;
			this.btnCancel.Location = new System.Drawing.Point(326, 388);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.ShowFocusRectangle = false;
			this.btnCancel.Size = new System.Drawing.Size(87, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			//btnOK
			//
			this.btnOK.HighlightActiveButton = false;
			this.btnOK.Location = new System.Drawing.Point(233, 388);
			this.btnOK.Name = "btnOK";
			this.btnOK.ShowFocusRectangle = false;
			this.btnOK.Size = new System.Drawing.Size(87, 23);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			//btnTest
			//
			this.btnTest.HighlightActiveButton = false;
			this.btnTest.Location = new System.Drawing.Point(12, 388);
			this.btnTest.Name = "btnTest";
			this.btnTest.ShowFocusRectangle = false;
			this.btnTest.Size = new System.Drawing.Size(110, 23);
			this.btnTest.TabIndex = 9;
			this.btnTest.Text = "Verbindungstest";
			this.btnTest.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			//
			//frmConfig
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(425, 424);
			this.Controls.Add(this.btnTest);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpDatabase);
			this.Controls.Add(this.grpData);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConfig";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Datenbank Konfiguration";
			this.grpData.ResumeLayout(false);
			this.grpData.PerformLayout();
			this.grpDatabase.ResumeLayout(false);
			this.grpDatabase.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

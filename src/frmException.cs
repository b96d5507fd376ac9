/*
 * Shows an error message and stack trace in a topmost dialog; the version label is overwritten
 * with the LastDebugTime setting as a short date.
 */
using System;
using System.Windows.Forms;

namespace BewerbungAddin
{
    public partial class frmException : Form
    {
        public frmException(string error, Exception ex)
        {
            try
            {
                InitializeComponent();

                // A null error adds no prefix line; a null ex throws, and the empty catch leaves
                // the remaining fields unset.
                txtError.Text = (error != null ? error + Environment.NewLine : "") + ex.Message;

                if (ex.StackTrace != null)
                    txtStack.Text = ex.StackTrace;

                lblVersion.Text = BewerbungAddin.Properties.Settings.Default.LastDebugTime.ToShortDateString();
            }
            catch
            { }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

/*
 * A small dialog that shows the saved AppID setting in a text box and writes the text back to the
 * settings only when it closes with OK. Cancel, Esc or the close box leave the saved value as it
 * was.
 */
using System.Windows.Forms;

namespace Languages
{
    /// <summary>
    /// Asks for the translator's AppID and saves it to the settings on OK.
    /// </summary>
    internal class AppIdForm : Form
    {
        private TextBox txtAppId = new TextBox();

        public AppIdForm()
        {
            Text = "AppID";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 56);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            txtAppId.Dock = DockStyle.Top;
            txtAppId.Text = Properties.Settings.Default.AppID;


            Controls.Add(txtAppId);
            DialogButtons.Add(this);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The OK button sets DialogResult before the form closes, so this check tells OK apart
            // from every other way of closing.
            if (DialogResult == DialogResult.OK)
            {
                Properties.Settings.Default.AppID = txtAppId.Text;
                Properties.Settings.Default.Save();
            }
        }
    }
}

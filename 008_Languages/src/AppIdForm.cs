using System;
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

            Button btnOK = new Button();
            btnOK.Text = Current.Language.res_btnOK;
            btnOK.DialogResult = DialogResult.OK;
            Button btnCancel = new Button();
            btnCancel.Text = Current.Language.res_btnCancel;
            btnCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 32;
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);

            Controls.Add(txtAppId);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult == DialogResult.OK)
            {
                Properties.Settings.Default.AppID = txtAppId.Text;
                Properties.Settings.Default.Save();
            }
        }
    }
}

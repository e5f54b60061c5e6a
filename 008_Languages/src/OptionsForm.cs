using System;
using System.Windows.Forms;

namespace Languages
{
    /// <summary>
    /// Edits the program's settings; OK saves them and Cancel reloads the saved ones.
    /// </summary>
    internal class OptionsForm : Form
    {
        public OptionsForm()
        {
            Text = Current.Language.OptionsButton;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 480);
            ShowInTaskbar = false;

            PropertyGrid grdSettings = new PropertyGrid();
            grdSettings.Dock = DockStyle.Fill;
            grdSettings.SelectedObject = Properties.Settings.Default;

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

            Controls.Add(grdSettings);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult == DialogResult.OK)
            {
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default.Reload();
            }
        }
    }
}

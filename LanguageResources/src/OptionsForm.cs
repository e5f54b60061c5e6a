/*
 * Shows the application settings object in a property grid, which edits it directly. OK saves the
 * edits, and every other way of closing reloads the stored values and drops them.
 */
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
            // The grid changes Properties.Settings.Default itself. Edits are live in memory until
            // closing decides to keep or drop them.
            grdSettings.SelectedObject = Properties.Settings.Default;


            Controls.Add(grdSettings);
            DialogButtons.Add(this);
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

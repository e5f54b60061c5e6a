/*
 * Adds a bottom-docked row with OK and Cancel, labelled in the current language, to a form. It
 * makes them the form's Accept and Cancel buttons, so Enter and Esc close it with those results.
 */
using System.Windows.Forms;

namespace Languages
{
    /// <summary>
    /// The OK and Cancel buttons at the bottom of the program's dialogs.
    /// </summary>
    internal static class DialogButtons
    {
        public static void Add(Form form)
        {
            Button btnOK = new Button();
            btnOK.Text = Current.Language.res_btnOK;
            btnOK.DialogResult = DialogResult.OK;
            Button btnCancel = new Button();
            btnCancel.Text = Current.Language.res_btnCancel;
            btnCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
            // Right-to-left flow puts the first-added Cancel at the right edge and OK to its left.
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 32;
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            form.Controls.Add(pnlButtons);
            form.AcceptButton = btnOK;
            form.CancelButton = btnCancel;
        }
    }
}

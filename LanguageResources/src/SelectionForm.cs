/*
 * A list dialog whose content depends on the mode. Add and Select list every culture of the
 * machine by English name; other modes show only what the caller put in Languages beforehand.
 * OnLoad fills the list and picks a preselection. On OK, OnFormClosing reads the chosen item. In
 * SelectILanguage mode it becomes the program's language and is saved to the settings; otherwise
 * it is left in SelectedLanguage for the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Languages
{
    /// <summary>
    /// Picks a language: a culture of the machine to add or to import a file as, one of the grid's
    /// cultures to remove, or the program's own ILanguage.
    /// </summary>
    internal class SelectionForm : Form
    {
        private SelectionMode mode;
        private string fileName;
        /// <summary>
        /// Holds ILanguage or CultureInfo objects depending on the mode. In Add and Select modes
        /// OnLoad appends the cultures after anything the caller added.
        /// </summary>
        private List<object> languages = new List<object>();
        private CultureInfo selectedLanguage;
        private ILanguage selectedILanguage;
        private ListBox lstLanguages = new ListBox();

        public SelectionForm(SelectionMode mode) : this(mode, null)
        {
        }

        public SelectionForm(SelectionMode mode, string fileName)
        {
            this.mode = mode;
            this.fileName = fileName;

            Text = Current.Language.res_SelectLanguage;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 360);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            lstLanguages.Dock = DockStyle.Fill;
            lstLanguages.IntegralHeight = false;
            if (mode != SelectionMode.SelectILanguage)
            {
                // Cultures show by English name. ILanguage items show through their own ToString.
                lstLanguages.DisplayMember = "EnglishName";
            }
            // Double-click accepts like OK, since setting DialogResult on a form shown as a dialog
            // closes it.
            lstLanguages.DoubleClick += delegate { DialogResult = DialogResult.OK; };

            Label lblLanguages = new Label();
            lblLanguages.Text = Current.Language.res_Languages;
            lblLanguages.Dock = DockStyle.Top;


            Controls.Add(lstLanguages);
            Controls.Add(lblLanguages);
            DialogButtons.Add(this);
        }

        /// <summary>
        /// Filled by the caller: ILanguage items to select from, or CultureInfo items to remove.
        /// </summary>
        public List<object> Languages
        {
            get { return languages; }
        }

        public CultureInfo SelectedLanguage
        {
            get { return selectedLanguage; }
        }

        public ILanguage SelectedILanguage
        {
            get { return selectedILanguage; }
            set { selectedILanguage = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Starts from the ILanguage the caller set, so SelectILanguage opens on that language.
            object preselected = selectedILanguage;
            if (mode == SelectionMode.Add || mode == SelectionMode.Select)
            {
                List<CultureInfo> cultures = new List<CultureInfo>(CultureInfo.GetCultures(CultureTypes.AllCultures));
                // The invariant culture is dropped, so only named cultures are offered.
                cultures.Remove(CultureInfo.InvariantCulture);
                cultures.Sort((a, b) => string.Compare(a.EnglishName, b.EnglishName, StringComparison.CurrentCulture));
                languages.AddRange(cultures.ToArray());

                // "Strings.tr" or "Strings.de-DE": the file name ends in the culture it holds.
                if (mode == SelectionMode.Select && !string.IsNullOrEmpty(fileName) && fileName.Contains("."))
                {
                    // Example: "Strings.de-DE" gives "de-DE". If no culture matches, preselected
                    // becomes null and the first item is chosen.
                    string cultureName = fileName.Substring(fileName.LastIndexOf('.') + 1);
                    preselected = cultures.Find(culture => string.Equals(culture.Name, cultureName, StringComparison.OrdinalIgnoreCase));
                }
            }

            lstLanguages.Items.AddRange(languages.ToArray());
            if (preselected != null)
            {
                lstLanguages.SelectedItem = preselected;
            }
            else if (lstLanguages.Items.Count > 0)
            {
                lstLanguages.SelectedIndex = 0;
            }

            // With AutoPromptForImport on and a culture recognised from the file name, the dialog
            // accepts at once without waiting for the user.
            if (mode == SelectionMode.Select && preselected != null && Properties.Settings.Default.AutoPromptForImport)
            {
                DialogResult = DialogResult.OK;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // With no item selected, OK sets neither result, and the caller sees null.
            if (DialogResult == DialogResult.OK && lstLanguages.SelectedItem != null)
            {
                if (mode == SelectionMode.SelectILanguage)
                {
                    // The choice takes effect at once through Current.Language and is stored in
                    // the settings by its culture name.
                    selectedILanguage = (ILanguage)lstLanguages.SelectedItem;
                    Current.Language = selectedILanguage;
                    Properties.Settings.Default.ILanguage = selectedILanguage.Culture.Name;
                    Properties.Settings.Default.Save();
                }
                else
                {
                    selectedLanguage = (CultureInfo)lstLanguages.SelectedItem;
                }
            }
        }
    }
}

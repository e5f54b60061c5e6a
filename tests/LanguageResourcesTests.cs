/*
 * Drives the resource-editing MainForm through reflection on its private handlers and fields, with
 * the form shown. ImportTwoLanguages writes an English .resx and a Turkish binary .resources file
 * into a temp folder and imports both. This gives a grid whose rows hold a name, a comment and one
 * column per language. The tests then cover the import itself, picking a culture from a file name,
 * generating and compiling a language assembly, handling failures, translating through a local
 * SOAP server, and relabelling the window after a language switch. Settings and Current.Language
 * are reset before and after each test so that choices made in one test do not carry into the
 * next.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Languages;
using Languages.TranslatorService;
using Xunit;
using Settings = Languages.Properties.Settings;

namespace Tests
{
    public class LanguageResourcesTests : IDisposable
    {
        private readonly MainForm form;
        /// <summary>
        /// Each test instance gets its own random temp folder for the imported and generated files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public LanguageResourcesTests()
        {
            Settings.Default.Reset();
            Current.Language = null;
            Directory.CreateDirectory(folder);
            form = new MainForm();
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            Settings.Default.Reset();
            Current.Language = null;
        }

        private object Call(string step, params object[] arguments)
        {
            // Looks up a private instance method by name. A wrong name makes GetMethod return
            // null, and anything the method throws arrives wrapped in a TargetInvocationException.
            return typeof(MainForm).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, arguments);
        }

        private T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private DataGridViewRow ImportTwoLanguages()
        {
            string resx = Path.Combine(folder, "Strings.resx");
            using (ResXResourceWriter writer = new ResXResourceWriter(resx))
            {
                writer.AddResource(new ResXDataNode("Greeting", "Hello world") { Comment = "first words" });
                writer.AddResource(new ResXDataNode("OpenFile", "Open the file"));
            }
            string resources = Path.Combine(folder, "Strings.tr.resources");
            using (ResourceWriter writer = new ResourceWriter(resources))
            {
                writer.AddResource("Greeting", "Merhaba dünya");
                writer.AddResource("OpenFile", "Dosyayı aç");
            }
            CultureInfo turkish = new CultureInfo("tr");
            // English comes in through the .resx import, while Turkish is first added as a
            // language and then has its .resources file imported into that column.
            Call("ImportResX", resx, new CultureInfo("en"));
            Call("AddLanguage", turkish);
            Call("ImportResources", resources, turkish);
            Call("PopulateComboBox");
            return Field<DataGridView>("dataGrid").Rows[0];
        }

        [Fact]
        public void ImportFillsOneRowPerNameWithEachLanguageInItsColumn()
        {
            DataGridViewRow row = ImportTwoLanguages();

            Assert.Equal(3, Field<DataGridView>("dataGrid").Rows.Count);
            Assert.Equal("Greeting", row.Cells["colName"].Value);
            // Only the .resx format carries comments, since ResourceWriter stores none, so this
            // comment comes from the English import.
            Assert.Equal("first words", row.Cells["colComments"].Value);
            Assert.Equal("Hello world", row.Cells["English"].Value);
            Assert.Equal("Merhaba dünya", row.Cells["Turkish"].Value);
        }

        [Fact]
        public void ImportDialogTakesTheCultureFromTheFileName()
        {
            // With AutoPromptForImport set, the dialog is expected to read de-DE from the name
            // Strings.de-DE and close with OK by itself, because the test gives no answer to it.
            Settings.Default.AutoPromptForImport = true;
            using (SelectionForm selection = new SelectionForm(Languages.SelectionMode.Select, "Strings.de-DE"))
            {
                Assert.Equal(DialogResult.OK, selection.ShowDialog());
                Assert.Equal("de-DE", selection.SelectedLanguage.Name);
            }
        }

        [Fact]
        public void GenerateWritesAndCompilesTheResourceAssembly()
        {
            ImportTwoLanguages();
            Settings.Default.Compile = true;
            // The output folder is forced to the test folder, and the dialog scheduled next is
            // accepted through its default button.
            typeof(MainForm).GetField("lastOutputPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, folder);
            Helpers.WhenDialogShows(dialog => dialog.AcceptButton.PerformClick());

            Call("btnGenerate_Click", form, EventArgs.Empty);

            foreach (string file in new[] { "English.resx", "Turkish.resx", "English.cs", "Turkish.cs", "ILanguage.cs", "Current.cs", "AssemblyInfo.cs", "Languages.csproj" })
                Assert.True(File.Exists(Path.Combine(folder, file)), file);
            // Loading from bytes leaves the file unlocked and keeps the generated assembly apart
            // from the Languages assembly this test project already references.
            Assembly generated = Assembly.Load(File.ReadAllBytes(Path.Combine(folder, "Languages.dll")));
            Type current = generated.GetType("Languages.Current");
            Assert.Equal("English", current.GetProperty("Language").GetValue(null, null).GetType().Name);
            string greetings = "";
            foreach (object item in (System.Collections.IEnumerable)current.GetMethod("GetLanguages").Invoke(null, null))
                greetings += item.GetType().Name + ": " + generated.GetType("Languages.ILanguage").GetProperty("Greeting").GetValue(item, null) + "; ";
            Assert.Equal("English: Hello world; Turkish: Merhaba dünya; ", greetings);
        }

        [Fact]
        public void GenerateShowsCompileErrorsAndEnablesTheFormAfterAFailure()
        {
            ImportTwoLanguages();
            Settings.Default.Compile = true;
            // A namespace name containing a space cannot compile, which forces the failure path.
            Settings.Default.NameSpaceName = "My Strings";
            typeof(MainForm).GetField("lastOutputPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, folder);
            Form message = null;
            Helpers.WhenDialogShows(dialog =>
            {
                // The inner handler is armed before OK is clicked, so it is already polling when
                // the compile-error message box appears.
                Helpers.WhenDialogShows(shown => { message = shown; shown.Close(); });
                dialog.AcceptButton.PerformClick();
            });

            Call("btnGenerate_Click", form, EventArgs.Empty);

            Assert.NotNull(message);
            Assert.False(File.Exists(Path.Combine(folder, "Languages.dll")));
            // The layout panel must be enabled again after the failure so the form stays usable.
            Assert.True(Field<TableLayoutPanel>("tlpMain").Enabled);

            // A missing output folder makes the handler throw. The exception is expected to
            // escape, wrapped by reflection, with the form re-enabled all the same.
            typeof(MainForm).GetField("lastOutputPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Path.Combine(folder, "missing"));
            Helpers.WhenDialogShows(dialog => dialog.AcceptButton.PerformClick());
            Assert.Throws<TargetInvocationException>(() => Call("btnGenerate_Click", form, EventArgs.Empty));
            Assert.True(Field<TableLayoutPanel>("tlpMain").Enabled);
        }

        [Fact]
        public void TranslateFillsTheOtherColumnAndStopsAtAnUnsupportedLanguage()
        {
            HttpListener server;
            int port = Helpers.StartWebServices(out server);
            try
            {
                // The translator endpoint setting is overwritten to point at the local server on
                // the chosen port.
                Settings.Default["Language_TranslatorService_Soap"] = "http://127.0.0.1:" + port + "/V1/Soap.svc";
                Settings.Default.AppID = "test";
                DataGridViewRow row = ImportTwoLanguages();
                // Clearing the Turkish cell and selecting the row leaves Translate one empty cell
                // to fill from the English text.
                row.Cells["Turkish"].Value = null;
                row.Selected = true;

                Call("btnTranslate_Click", form, EventArgs.Empty);

                Assert.Equal("Merhaba dünya", row.Cells["Turkish"].Value);

                // French is added so the next request is rejected; the form is expected to show a
                // message and leave the French cell empty instead of throwing.
                Call("AddLanguage", new CultureInfo("fr"));
                Form message = null;
                Helpers.WhenDialogShows(dialog => { message = dialog; dialog.Close(); });
                Call("btnTranslate_Click", form, EventArgs.Empty);

                Assert.NotNull(message);
                Assert.Null(row.Cells["French"].Value);
                // The direct client call confirms the rejection arrives as a SOAP fault carrying
                // the server's message.
                SoapException error = Assert.ThrowsAny<SoapException>(() => new LanguageServiceClient().Translate("test", "Hello", "en", "fr"));
                Assert.Contains("The to language is not supported", error.Message);
            }
            finally
            {
                // Closing the server in finally frees the port even when an assertion fails.
                server.Close();
            }
        }

        [Fact]
        public void SelectingTurkishRelabelsTheMainWindow()
        {
            Helpers.WhenDialogShows(dialog =>
            {
                // The language dialog's list box is expected to be its first control, and the
                // Turkish entry is picked by its type.
                ListBox list = (ListBox)dialog.Controls[0];
                foreach (object item in list.Items)
                    if (item is Turkish)
                        list.SelectedItem = item;
                dialog.AcceptButton.PerformClick();
            });

            Call("lnkSelectLanguage_LinkClicked", form, null);

            // The title comes from the Turkish strings, and the choice is saved as the culture
            // name tr.
            Assert.Equal("Dil Kaynakları", form.Text);
            Assert.Equal("tr", Settings.Default.ILanguage);
        }
    }
}

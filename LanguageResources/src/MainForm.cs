using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Resources.Tools;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Languages.TranslatorService;
using Microsoft.Build.BuildEngine;

namespace Languages
{
    internal partial class MainForm : Form
    {
        private const string DialogFilter = ".NET Resource Files|*.resx|Resource Files (*.resources)|*.resources|All Files|*.*";
        private const string ResxExtension = ".resx";
        private const string ResourcesExtension = ".resources";

        private string codeProvider = "csharp";
        private string codeExtension = ".cs";
        private string lastOutputPath;

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            List<ILanguage> items = Current.GetLanguages();
            foreach (ILanguage item in items)
            {
                if (item.Culture.Name == Properties.Settings.Default.ILanguage)
                {
                    Current.Language = item;
                    LoadLanguage();
                    break;
                }
            }

            try
            {
                AddLanguage(new CultureInfo(Properties.Settings.Default.Language));
            }
            catch
            {
                Properties.Settings.Default.Language = "en";
                Properties.Settings.Default.Save();
                AddLanguage(new CultureInfo(Properties.Settings.Default.Language));
            }

            SetProvider();
            PopulateComboBox();
            chkAuto.Checked = Properties.Settings.Default.AutoPromptForImport;
            lastOutputPath = Properties.Settings.Default.InitialDirectory;
        }

        private void lnkSelectLanguage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (SelectionForm form = new SelectionForm(SelectionMode.SelectILanguage))
            {
                List<ILanguage> items = Current.GetLanguages();
                foreach (ILanguage item in items)
                {
                    form.Languages.Add(item);
                    if (item.Culture.Name == Properties.Settings.Default.ILanguage)
                    {
                        form.SelectedILanguage = item;
                    }
                }

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    LoadLanguage();
                }

                form.Close();
            }
        }

        private void LoadLanguage()
        {
            Text = Current.Language.Title;
            lnkSelectLanguage.Text = Current.Language.SelectLanguageLink;
            colName.HeaderText = Current.Language.NameColumn;
            colComments.HeaderText = Current.Language.CommentsColumn;
            btnImport.Text = Current.Language.ImportButton;
            btnOptions.Text = Current.Language.OptionsButton;
            btnGenerate.Text = Current.Language.GenerateButton;
            btnAddLanguage.Text = Current.Language.AddLanguageButton;
            btnRemoveLanguage.Text = Current.Language.RemoveLanguageButton;
            btnRemoveRows.Text = Current.Language.RemoveRowsButton;
            btnTranslate.Text = Current.Language.TranslateButton;
            lblFrom.Text = Current.Language.FromLabel;
            lblResults.Text = Current.Language.PoweredByLabel;
            chkAuto.Text = Current.Language.AutoImportCheckBox;
        }

        private void btnTranslate_Click(object sender, EventArgs e)
        {
            if (dataGrid.SelectedRows.Count < 1)
            {
                MessageBox.Show(Current.Language.SelectRowsTranslateMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (dataGrid.Columns.Count < 4)
            {
                MessageBox.Show(Current.Language.TwoLanguagesTranslateMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (cboTranslate.SelectedItem != null)
            {
                if (string.IsNullOrEmpty(Properties.Settings.Default.AppID))
                {
                    using (AppIdForm form = new AppIdForm())
                    {
                        form.ShowDialog(this);
                        form.Close();
                    }

                    if (string.IsNullOrEmpty(Properties.Settings.Default.AppID))
                    {
                        return;
                    }
                }

                // disable controls
                tlpMain.Enabled = false;

                LanguageServiceClient client = new LanguageServiceClient();
                IWebProxy p = WebRequest.GetSystemWebProxy();
                if (p != null)
                {
                    p.Credentials = CredentialCache.DefaultCredentials;
                    client.Proxy = p;
                }
                client.PreAuthenticate = true;

                CultureInfo fromCulture = (CultureInfo) cboTranslate.SelectedItem;

                foreach (DataGridViewRow row in dataGrid.SelectedRows)
                {
                    if (!row.IsNewRow)
                    {
                        // read value for the first culture
                        string from = row.Cells[fromCulture.EnglishName].Value as string;

                        if (!string.IsNullOrEmpty(from))
                        {
                            foreach (DataGridViewTextBoxColumn col in dataGrid.Columns)
                            {
                                if (!col.Name.Equals(colName.Name) && !col.Name.Equals(colComments.Name) && !col.Name.Equals(fromCulture.EnglishName))
                                {
                                    CultureInfo toCulture = (CultureInfo) col.Tag;

                                    // call web service
                                    try
                                    {
                                        row.Cells[col.Name].Value = client.Translate(Properties.Settings.Default.AppID, from, fromCulture.Name, toCulture.Name);
                                        Thread.Sleep(150);
                                    }
                                    catch (Exception ex)
                                    {
                                        string msg = ex.Message;
                                        if (ex.Message.Contains("The to language is not supported"))
                                        {
                                            msg += " (" + toCulture.EnglishName + ")";
                                        }

                                        MessageBox.Show(msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                                        // enable controls
                                        tlpMain.Enabled = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

                // enable controls
                tlpMain.Enabled = true;
            }
        }

        private void btnRemoveRows_Click(object sender, EventArgs e)
        {
            // disable controls
            tlpMain.Enabled = false;

            foreach (DataGridViewRow row in dataGrid.SelectedRows)
            {
                if (!row.IsNewRow)
                {
                    dataGrid.Rows.RemoveAt(row.Index);
                }
            }

            // enable controls
            tlpMain.Enabled = true;
        }

        private void btnAddLanguage_Click(object sender, EventArgs e)
        {
            using (SelectionForm form = new SelectionForm(SelectionMode.Add))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    AddLanguage(form.SelectedLanguage);
                }

                form.Close();
            }

            PopulateComboBox();
        }

        private void btnRemoveLanguage_Click(object sender, EventArgs e)
        {
            if(dataGrid.Columns.Count > 2)
            {
                using (SelectionForm form = new SelectionForm(SelectionMode.Remove))
                {
                    foreach (DataGridViewTextBoxColumn col in dataGrid.Columns)
                    {
                        if (!col.Name.Equals(colName.Name) && !col.Name.Equals(colComments.Name))
                        {
                            form.Languages.Add(col.Tag);
                        }
                    }

                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        dataGrid.Columns.Remove(form.SelectedLanguage.EnglishName);
                    }
                    form.Close();
                }

                PopulateComboBox();
            }
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            using (OptionsForm form = new OptionsForm())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    SetProvider();
                    if (string.IsNullOrEmpty(lastOutputPath))
                    {
                        lastOutputPath = Properties.Settings.Default.InitialDirectory;
                    }
                }

                form.Close();                
            }
        }

        private void picLogo_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Properties.Resources.BingLink);
            }
            catch
            {
            }
        }

        private void chkAuto_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.AutoPromptForImport = chkAuto.Checked;
            Properties.Settings.Default.Save();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = DialogFilter;
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileName in dlg.FileNames)
                {
                    SelectionForm form = new SelectionForm(SelectionMode.Select, Path.GetFileNameWithoutExtension(fileName));
                    try
                    {
                        form.Text += " - " + Path.GetFileName(fileName);
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            AddLanguage(form.SelectedLanguage);

                            string ext = Path.GetExtension(fileName);
                            if (string.Equals(ext, ResxExtension, StringComparison.InvariantCultureIgnoreCase))
                            {
                                ImportResX(fileName, form.SelectedLanguage);
                            }
                            else if (string.Equals(ext, ResourcesExtension, StringComparison.InvariantCultureIgnoreCase))
                            {
                                ImportResources(fileName, form.SelectedLanguage);
                            }
                        }

                        form.Close();
                    }
                    finally
                    {
                        if (form != null)
                        {
                            form.Dispose();
                        }
                    }
                }

                PopulateComboBox();
            }
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            if (dataGrid.Columns.Count > 2 && dataGrid.Rows.Count > 1)
            {
                // disable controls
                tlpMain.Enabled = false;

                try
                {
                    // check string values first
                    foreach (DataGridViewRow row in dataGrid.Rows)
                    {
                        if (!row.IsNewRow)
                        {
                            foreach (DataGridViewTextBoxColumn col in dataGrid.Columns)
                            {
                                if (!col.Name.Equals(colComments.Name))
                                {
                                    string val = row.Cells[col.Name].Value as string;
                                    if (string.IsNullOrEmpty(val))
                                    {
                                        MessageBox.Show(Current.Language.NullStringsCommentsMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                                        // enable controls
                                        tlpMain.Enabled = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // select output folder
                    FolderBrowserDialog f = new FolderBrowserDialog();
                    f.Description = Current.Language.SelectFolderMessage;
                    f.SelectedPath = lastOutputPath;
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // create resx files
                        lastOutputPath = f.SelectedPath;

                        CodeGeneratorOptions options = new CodeGeneratorOptions();
                        CodeDomProvider provider = CodeDomProvider.CreateProvider(codeProvider);
                        CodeTypeDeclaration declaration = new CodeTypeDeclaration(Properties.Settings.Default.InterfaceName);
                        TypeAttributes declarationAttributes = TypeAttributes.Public | TypeAttributes.ClassSemanticsMask;
                        declaration.TypeAttributes = declarationAttributes;
                        declaration.IsInterface = true;
                        declaration.IsClass = false;
                        bool interfaceGenerated = false;
                        bool assemblyLoaded = false;
                        List<string> codeFiles = new List<string>();
                        List<string> resxFiles = new List<string>();
                        StringBuilder sb = new StringBuilder();
                        if (Properties.Settings.Default.InnoSetup)
                        {
                            sb.AppendLine(";------------------------------------------------------------------------------");
                            sb.AppendLine("; <auto-generated>");
                            sb.AppendLine(";    This code was generated by a tool.");
                            sb.AppendLine(";");
                            sb.AppendLine(";    Changes to this file may cause incorrect behavior and will be lost if");
                            sb.AppendLine(";    the code is regenerated.");
                            sb.AppendLine("; </auto-generated>");
                            sb.AppendLine(";------------------------------------------------------------------------------");
                            sb.AppendLine();
                            sb.AppendLine("[CustomMessages]");
                        }
                        Type assemblyType = null;
                        CodeTypeMemberCollection wpfMembers = null;
                        if(Properties.Settings.Default.WPFSupport)
                        {
                            wpfMembers = new CodeTypeMemberCollection();
                        }

                        foreach (DataGridViewTextBoxColumn col in dataGrid.Columns)
                        {
                            if (!col.Name.Equals(colName.Name) && !col.Name.Equals(colComments.Name))
                            {
                                CultureInfo info = (CultureInfo) col.Tag;

                                // write resx
                                string resxPath = Path.Combine(f.SelectedPath, col.Name + ResxExtension);
                                resxFiles.Add(resxPath);
                                FileStream fs = new FileStream(resxPath, FileMode.Create, FileAccess.ReadWrite);
                                ResXResourceWriter writer = new ResXResourceWriter(fs);
                                foreach (DataGridViewRow row in dataGrid.Rows)
                                {
                                    if (!row.IsNewRow)
                                    {
                                        string name = (string) row.Cells[colName.Name].Value;
                                        string value = (string) row.Cells[col.Name].Value;

                                        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
                                        {
                                            ResXDataNode node = new ResXDataNode(name, value);
                                            node.Comment = (string) row.Cells[colComments.Name].Value;
                                            writer.AddResource(node);

                                            if (Properties.Settings.Default.InnoSetup)
                                            {
                                                sb.Append(info.Name.Replace('-', '_'));
                                                sb.Append(".");
                                                sb.Append(name);
                                                sb.Append("=");
                                                sb.Append(value);
                                                sb.Append(Environment.NewLine);
                                            }
                                        }
                                    }
                                }

                                writer.Generate();
                                writer.Close();
                                fs.Close();

                                if (!Properties.Settings.Default.OnlyResources && !Properties.Settings.Default.InnoSetup)
                                {
                                    //generate class
                                    string[] unmatchable;
                                    CodeCompileUnit code = StronglyTypedResourceBuilder.Create(resxPath, col.Name,
                                                                                               Properties.Settings.Default.
                                                                                                   NameSpaceName, provider,
                                                                                               false, out unmatchable);

                                    // add IsDefault() property
                                    CodeMemberProperty memberProperty = new CodeMemberProperty();
                                    memberProperty.Attributes = MemberAttributes.Final | MemberAttributes.Static | MemberAttributes.Public;
                                    memberProperty.Comments.Add(new CodeCommentStatement("<summary>", true));
                                    memberProperty.Comments.Add(new CodeCommentStatement(" Returns true if the current language is the default language.", true));
                                    memberProperty.Comments.Add(new CodeCommentStatement("</summary>", true));
                                    memberProperty.Name = "IsDefault";
                                    memberProperty.HasGet = true;
                                    memberProperty.HasSet = false;
                                    memberProperty.Type = new CodeTypeReference(typeof(bool));
                                    bool isdefault = (info.Name == Properties.Settings.Default.Language);
                                    memberProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(isdefault)));

                                    code.Namespaces[0].Types[0].Members.Add(memberProperty);

                                    foreach (CodeTypeMember member in code.Namespaces[0].Types[0].Members)
                                    {
                                        Type objType = member.GetType();

                                        // clear custom attributes for default constructor
                                        if (objType == typeof(CodeConstructor))
                                        {
                                            member.CustomAttributes.Clear();
                                        }

                                        // make private fields
                                        if (objType == typeof(CodeMemberField))
                                        {
                                            member.Attributes = MemberAttributes.Private;
                                        }
                                        else
                                        {
                                            member.Attributes = MemberAttributes.Public | MemberAttributes.Final;
                                        }

                                        if (objType == typeof(CodeMemberProperty))
                                        {
                                            // fix culture
                                            CodeMemberProperty prop = (CodeMemberProperty) member;
                                            if (string.Equals(member.Name, "Culture", StringComparison.InvariantCulture))
                                            {
                                                // remove set statement
                                                prop.HasSet = false;
                                                // update get statement
                                                prop.GetStatements.Clear();
                                                CodeFieldReferenceExpression cfce = new CodeFieldReferenceExpression(null, "resourceCulture");
                                                CodeMethodReferenceExpression cmre = new CodeMethodReferenceExpression(new CodeTypeReferenceExpression(typeof(object)), "ReferenceEquals");
                                                CodeMethodInvokeExpression cmie = new CodeMethodInvokeExpression(cmre, cfce, new CodePrimitiveExpression(null));
                                                CodeTypeReference ctr = new CodeTypeReference(typeof(CultureInfo), CodeTypeReferenceOptions.GlobalReference);
                                                CodeObjectCreateExpression coce = new CodeObjectCreateExpression(ctr, new CodePrimitiveExpression(info.Name));
                                                CodeStatement[] stms = {
                                                    new CodeVariableDeclarationStatement(ctr, "temp", coce),
                                                    new CodeAssignStatement(cfce, new CodeVariableReferenceExpression("temp"))
                                                };
                                                prop.GetStatements.Add(new CodeConditionStatement(cmie, stms));
                                                prop.GetStatements.Add(new CodeMethodReturnStatement(cfce));

                                            }

                                            // build new interface
                                            if (!interfaceGenerated)
                                            {
                                                declaration.Members.Add(prop);

                                                if (Properties.Settings.Default.WPFSupport)
                                                {
                                                    CodeMemberProperty pprop = new CodeMemberProperty();
                                                    pprop.Attributes = MemberAttributes.Public | MemberAttributes.Final;
                                                    pprop.HasSet = false;
                                                    pprop.Name = prop.Name;
                                                    pprop.Type = prop.Type;
                                                    CodePropertyReferenceExpression cpre2 = new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(null, "Language"), prop.Name);
                                                    pprop.GetStatements.Add(new CodeMethodReturnStatement(cpre2));
                                                    wpfMembers.Add(pprop);
                                                }
                                            }

                                            prop.ImplementationTypes.Add(declaration.Name);
                                        }
                                    }

                                    interfaceGenerated = true;

                                    // add comment to ToString method
                                    CodeMemberMethod method = new CodeMemberMethod();
                                    method.Attributes = MemberAttributes.Public | MemberAttributes.Override;
                                    method.Comments.Add(new CodeCommentStatement("<summary>", true));
                                    method.Comments.Add(new CodeCommentStatement(" Returns a System.String that represents the current System.Object.", true));
                                    method.Comments.Add(new CodeCommentStatement("</summary>", true));
                                    method.Name = "ToString";
                                    method.ReturnType = new CodeTypeReference(typeof(string));
                                    CodePropertyReferenceExpression pref = new CodePropertyReferenceExpression(null, "Culture");
                                    CodePropertyReferenceExpression pref2 = new CodePropertyReferenceExpression(pref, "EnglishName");
                                    CodeMethodReturnStatement mrs = new CodeMethodReturnStatement(pref2);
                                    method.Statements.Add(mrs);

                                    code.Namespaces[0].Types[0].Members.Add(method);
                                
                                    // inherit from class
                                    if(Properties.Settings.Default.CSharp)
                                    {
                                        code.Namespaces[0].Types[0].BaseTypes.Add(declaration.Name);
                                    }
                                    else
                                    {
                                        if (!assemblyLoaded)
                                        {
                                            // this is a hack to get around a ResGen bug that does not correctly generate VB.NET code:
                                            // http://connect.microsoft.com/VisualStudio/feedback/details/336162/resgen-exe-bug-generates-vb-net-property-backing-fields-instead-of-object-properties
                                            // generate code, compile, load assembly, get type.
                                            // this requires building two C#/VB.NET assemblies per file
                                            string tempPath = Path.GetTempFileName();
                                            StreamWriter sw = new StreamWriter(tempPath);
                                            provider.GenerateCodeFromType(declaration, sw, options);
                                            sw.Close();

                                            string tempAssemblyName = Path.GetTempPath() + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".dll";
                                            CompilerParameters param = new CompilerParameters(new string[] {"System.dll"}, tempAssemblyName);
                                            param.WarningLevel = 4;
                                            param.TreatWarningsAsErrors = true;
                                            CompilerResults results = provider.CompileAssemblyFromFile(param, tempPath);
                                            File.Delete(tempPath);
                                            if (ShowCompilerErrors(results))
                                            {
                                                return;
                                            }
                                            Assembly assembly = Assembly.ReflectionOnlyLoadFrom(tempAssemblyName);
                                            assemblyType = assembly.GetType(declaration.Name, true);
                                            assemblyLoaded = true;
                                        }

                                        code.Namespaces[0].Types[0].BaseTypes.Add(assemblyType);
                                    }

                                    // write code
                                    string codePath = Path.Combine(f.SelectedPath, col.Name + codeExtension);
                                    codeFiles.Add(codePath);
                                    StreamWriter tw = new StreamWriter(codePath);
                                    provider.GenerateCodeFromCompileUnit(code, tw, options);
                                    tw.Close();
                                }

                                sb.Append(Environment.NewLine);
                            }
                        }

                        // create interface
                        if (interfaceGenerated)
                        {
                            CreateInterface(codeFiles, f.SelectedPath, declaration, provider, options);
                            if(Properties.Settings.Default.MainClass)
                            {
                                CreateMainClass(codeFiles, f.SelectedPath, provider, options, wpfMembers);                              
                            }
                            if(Properties.Settings.Default.AssemblyInfo)
                            {
                                CreateAssemblyInfo(codeFiles, f.SelectedPath, provider, options);
                            }
                            if(Properties.Settings.Default.VSProject)
                            {
                                CreateProject(codeFiles, resxFiles, f.SelectedPath);
                            }
                            if (Properties.Settings.Default.Compile)
                            {
                                string compilePath = Path.Combine(f.SelectedPath, Properties.Settings.Default.AssemblyFileName);
                                CompilerParameters param = new CompilerParameters(new string[] { "System.dll" }, compilePath);
                                param.WarningLevel = 4;
                                param.TreatWarningsAsErrors = true;
                                foreach (string resxFile in resxFiles)
                                {
                                    // embed each language compiled, under the base name its class reads
                                    string resourcesPath = Path.Combine(Path.GetTempPath(), Properties.Settings.Default.NameSpaceName + "." + Path.GetFileNameWithoutExtension(resxFile) + ".resources");
                                    using (ResXResourceReader resxReader = new ResXResourceReader(resxFile))
                                    using (ResourceWriter resourceWriter = new ResourceWriter(resourcesPath))
                                    {
                                        foreach (DictionaryEntry entry in resxReader)
                                        {
                                            resourceWriter.AddResource((string) entry.Key, entry.Value);
                                        }
                                    }
                                    param.EmbeddedResources.Add(resourcesPath);
                                }
                                ShowCompilerErrors(provider.CompileAssemblyFromFile(param, codeFiles.ToArray()));
                            }
                        }

                        if(Properties.Settings.Default.InnoSetup)
                        {
                            CreateInnoMessagesFile(sb, f.SelectedPath);
                        }
                    }
                }
                finally
                {
                    // enable controls
                    tlpMain.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Shows the compiler's errors; returns true when there were any, as no assembly was built
        /// then.
        /// </summary>
        private bool ShowCompilerErrors(CompilerResults results)
        {
            if (!results.Errors.HasErrors)
            {
                return false;
            }
            StringBuilder errors = new StringBuilder();
            foreach (CompilerError error in results.Errors)
            {
                errors.AppendLine(error.ToString());
            }
            MessageBox.Show(errors.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
        }

        private void ImportResX(string fileName, CultureInfo info)
        {
            ResXResourceReader reader = null;
            try
            {
                reader = new ResXResourceReader(fileName);
                reader.UseResXDataNodes = true;
                foreach (DictionaryEntry item in reader)
                {
                    ResXDataNode node = (ResXDataNode) item.Value;
                    AssemblyName[] names = null;
                    string typeName = node.GetValueTypeName(names);
                    Type type = Type.GetType(typeName);
                    if (type == typeof(string))
                    {
                        bool updated = false;
                        foreach (DataGridViewRow row in dataGrid.Rows)
                        {
                            if (!row.IsNewRow)
                            {
                                string name = row.Cells[colName.Name].Value as string;
                                if (name == (string) item.Key)
                                {
                                    row.Cells[colComments.Name].Value = node.Comment;
                                    row.Cells[info.EnglishName].Value = node.GetValue(names);
                                    updated = true;
                                    break;
                                }
                            }
                        }

                        if (!updated)
                        {
                            int index = dataGrid.Rows.Add();
                            dataGrid.Rows[index].Cells[colName.Name].Value = item.Key;
                            dataGrid.Rows[index].Cells[colComments.Name].Value = node.Comment;
                            dataGrid.Rows[index].Cells[info.EnglishName].Value = node.GetValue(names);
                        }
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        private void ImportResources(string fileName, CultureInfo info)
        {
            ResourceReader reader = null;
            IDictionaryEnumerator n = null;
            try
            {
                reader = new ResourceReader(fileName);
                n = reader.GetEnumerator();
                while (n.MoveNext())
                {
                    string key = (string) n.Key;
                    string typeName;
                    byte[] b;
                    reader.GetResourceData(key, out typeName, out b);
                    Type type = Type.GetType(typeName);
                    if (type == typeof(string) || string.Equals(typeName, "ResourceTypeCode.String"))
                    {
                        bool updated = false;
                        foreach (DataGridViewRow row in dataGrid.Rows)
                        {
                            if (!row.IsNewRow)
                            {
                                string name = row.Cells[colName.Name].Value as string;
                                if (name == key)
                                {
                                    row.Cells[info.EnglishName].Value = n.Value;
                                    updated = true;
                                    break;
                                }
                            }
                        }

                        if (!updated)
                        {
                            int index = dataGrid.Rows.Add();
                            dataGrid.Rows[index].Cells[colName.Name].Value = key;
                            dataGrid.Rows[index].Cells[info.EnglishName].Value = n.Value;
                        }
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        private void CreateInterface(List<string> codeFiles, string basePath, CodeTypeDeclaration declaration, CodeDomProvider provider, CodeGeneratorOptions options)
        {
            CodeCompileUnit unit = new CodeCompileUnit();
            unit.Namespaces.Add(new CodeNamespace(Properties.Settings.Default.NameSpaceName));
            unit.Namespaces[0].Types.Add(declaration);
            string path = Path.Combine(basePath, Properties.Settings.Default.InterfaceName + codeExtension);
            codeFiles.Add(path);
            StreamWriter sw = new StreamWriter(path);
            provider.GenerateCodeFromCompileUnit(unit, sw, options);
            sw.Close();
        }

        private void CreateMainClass(List<string> codeFiles, string basePath, CodeDomProvider provider, CodeGeneratorOptions options, CodeTypeMemberCollection wpfMembers)
        {
            string path = Path.Combine(basePath, Properties.Settings.Default.MainClassName + codeExtension);
            codeFiles.Add(path);
            CodeCompileUnit unit = new CodeCompileUnit();
            unit.Namespaces.Add(new CodeNamespace(Properties.Settings.Default.NameSpaceName));

            CodeTypeDeclaration mainClass = new CodeTypeDeclaration();
            if(Properties.Settings.Default.WPFSupport)
            {
                mainClass.BaseTypes.Add(typeof(INotifyPropertyChanged));

                CodeMemberEvent evt = new CodeMemberEvent();
                evt.Attributes = MemberAttributes.Public;
                evt.ImplementationTypes.Add(typeof(INotifyPropertyChanged));
                evt.Name = "PropertyChanged";
                evt.Type = new CodeTypeReference(typeof(PropertyChangedEventHandler));
                mainClass.Members.Add(evt);
            }
            mainClass.Attributes = MemberAttributes.Public;
            mainClass.TypeAttributes = TypeAttributes.Public;
            mainClass.Name = Properties.Settings.Default.MainClassName;

            CodeMemberField field = new CodeMemberField(Properties.Settings.Default.InterfaceName, "_Language");
            field.Attributes |= MemberAttributes.Private;
            if(!Properties.Settings.Default.WPFSupport)
            {
                field.Attributes |= MemberAttributes.Static;
            }
            mainClass.Members.Add(field);

            if(!Properties.Settings.Default.WPFSupport)
            {
                CodeConstructor constructor = new CodeConstructor();
                constructor.Attributes = MemberAttributes.Private;
                mainClass.Members.Add(constructor);
            }

            CodeTypeReference typeReference = new CodeTypeReference(Properties.Settings.Default.InterfaceName);

            CodeMemberProperty prop = new CodeMemberProperty();
            prop.Name = "Language";
            prop.Comments.Add(new CodeCommentStatement("<summary>", true));
            prop.Comments.Add(new CodeCommentStatement(" Call GetLanguages() to retrieve a list of possible languages that can be used to set this property.", true));
            prop.Comments.Add(new CodeCommentStatement(" The default value is the default language.", true));
            prop.Comments.Add(new CodeCommentStatement("</summary>", true));
            prop.Attributes = MemberAttributes.Final | MemberAttributes.Public;
            if (!Properties.Settings.Default.WPFSupport)
            {
                prop.Attributes |= MemberAttributes.Static;
            }
            prop.Type = typeReference;
            prop.HasSet = true;

            CodeFieldReferenceExpression name = new CodeFieldReferenceExpression(null, "_Language");
            CodeBinaryOperatorExpression op = new CodeBinaryOperatorExpression();
            op.Left = name;
            op.Right = new CodePrimitiveExpression(null);
            op.Operator = CodeBinaryOperatorType.IdentityEquality;
            
            CodeTypeReference listTypeReference;
            if(Properties.Settings.Default.CSharp)
            {
                listTypeReference = new CodeTypeReference("System.Collections.Generic.List<" + Properties.Settings.Default.InterfaceName + ">");
            }
            else
            {
                listTypeReference = new CodeTypeReference("System.Collections.Generic.List(Of " + Properties.Settings.Default.InterfaceName + ")");
            }
            
            CodeMethodReferenceExpression me = new CodeMethodReferenceExpression(new CodeTypeReferenceExpression(mainClass.Name), "GetLanguages");
            CodeIterationStatement incre = new CodeIterationStatement();
            incre.InitStatement = new CodeVariableDeclarationStatement(typeof (int), "i", new CodePrimitiveExpression(0));
            CodeVariableReferenceExpression vre = new CodeVariableReferenceExpression("i");
            CodeBinaryOperatorExpression test = new CodeBinaryOperatorExpression();
            test.Left = vre;
            test.Right = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("list"), "Count");
            test.Operator = CodeBinaryOperatorType.LessThan;
            incre.TestExpression = test;
            CodeBinaryOperatorExpression add = new CodeBinaryOperatorExpression();
            add.Left = vre;
            add.Right = new CodePrimitiveExpression(1);
            add.Operator = CodeBinaryOperatorType.Add;
            incre.IncrementStatement = new CodeAssignStatement(vre, add);
            CodeIndexerExpression indx = new CodeIndexerExpression();
            indx.TargetObject = new CodeVariableReferenceExpression("list");
            indx.Indices.Add(vre);
            CodeMethodReturnStatement mrs2 = new CodeMethodReturnStatement(name);
            CodeStatement[] trueStatements = {
                new CodeAssignStatement(name, indx),
                mrs2
            };
            incre.Statements.Add(new CodeConditionStatement(new CodePropertyReferenceExpression(indx, "IsDefault"), trueStatements));

            CodeStatement[] stm = {
                new CodeVariableDeclarationStatement(listTypeReference, "list", new CodeMethodInvokeExpression(me)),
                incre
            };
            prop.GetStatements.Add(new CodeConditionStatement(op, stm));
            prop.GetStatements.Add(mrs2);
            prop.SetStatements.Add(new CodeAssignStatement(name, new CodeVariableReferenceExpression("value")));

            if (Properties.Settings.Default.WPFSupport)
            {
                // add OnPropertyChanged() method
                CodeMemberMethod cmm = new CodeMemberMethod();
                cmm.Name = "OnPropertyChanged";
                cmm.Attributes = MemberAttributes.Family;
                cmm.Parameters.Add(new CodeParameterDeclarationExpression(typeof(PropertyChangedEventArgs), "e"));
                CodeBinaryOperatorExpression cboe = new CodeBinaryOperatorExpression();
                cboe.Left = new CodeEventReferenceExpression(new CodeThisReferenceExpression(), "PropertyChanged");
                cboe.Right = new CodePrimitiveExpression(null);
                cboe.Operator = CodeBinaryOperatorType.IdentityInequality;
                CodeDelegateInvokeExpression cdie = new CodeDelegateInvokeExpression(cboe.Left, new CodeThisReferenceExpression(), new CodeVariableReferenceExpression("e"));
                cmm.Statements.Add(new CodeConditionStatement(cboe, new CodeExpressionStatement(cdie)));

                // raise PropertyChanged for every property of the class
                CodeVariableReferenceExpression tempVar = new CodeVariableReferenceExpression("t");
                CodeMethodReferenceExpression tempMethod = new CodeMethodReferenceExpression(tempVar, "GetProperties");
                CodeVariableDeclarationStatement temp = new CodeVariableDeclarationStatement(typeof(PropertyInfo[]), "properties", new CodeMethodInvokeExpression(tempMethod));
                incre = new CodeIterationStatement();
                incre.InitStatement = new CodeVariableDeclarationStatement(typeof(int), "i", new CodePrimitiveExpression(0));
                vre = new CodeVariableReferenceExpression("i");
                test = new CodeBinaryOperatorExpression();
                test.Left = vre;
                test.Right = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("properties"), "Length");
                test.Operator = CodeBinaryOperatorType.LessThan;
                incre.TestExpression = test;
                add = new CodeBinaryOperatorExpression();
                add.Left = vre;
                add.Right = new CodePrimitiveExpression(1);
                add.Operator = CodeBinaryOperatorType.Add;
                incre.IncrementStatement = new CodeAssignStatement(vre, add);
                indx = new CodeIndexerExpression();
                indx.TargetObject = new CodeVariableReferenceExpression("properties");
                indx.Indices.Add(vre);
                CodeMethodReferenceExpression mrvr = new CodeMethodReferenceExpression(null, "OnPropertyChanged");
                CodeObjectCreateExpression coce = new CodeObjectCreateExpression(typeof(PropertyChangedEventArgs), new CodePropertyReferenceExpression(indx, "Name"));
                prop.SetStatements.Add(new CodeVariableDeclarationStatement(typeof(Type), "t", new CodeTypeOfExpression(mainClass.Name)));
                prop.SetStatements.Add(temp);
                incre.Statements.Add(new CodeVariableDeclarationStatement(typeof(PropertyChangedEventArgs), "e", coce));
                incre.Statements.Add(new CodeMethodInvokeExpression(mrvr, new CodeVariableReferenceExpression("e")));
                prop.SetStatements.Add(incre);
                mainClass.Members.Add(cmm);
            }

            mainClass.Members.Add(prop);

            // add WPF members
            if (wpfMembers != null)
            {
                foreach (CodeTypeMember member in wpfMembers)
                {
                    mainClass.Members.Add(member);
                }
            }

            // GetLanguages method
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Final | MemberAttributes.Static | MemberAttributes.Public;
            method.Comments.Add(new CodeCommentStatement("<summary>", true));
            method.Comments.Add(new CodeCommentStatement(" Gets a list of available languages defined in this assembly.", true));
            method.Comments.Add(new CodeCommentStatement("</summary>", true));
            method.Name = "GetLanguages";
            method.ReturnType = listTypeReference;
            method.Statements.Add(new CodeVariableDeclarationStatement(listTypeReference, "items", new CodeObjectCreateExpression(listTypeReference)));
            CodeVariableReferenceExpression cvre = new CodeVariableReferenceExpression("items");
            CodeMethodInvokeExpression me2 = new CodeMethodInvokeExpression(new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Assembly)), "GetExecutingAssembly"), "GetExportedTypes");
            method.Statements.Add(new CodeVariableDeclarationStatement(typeof(Type[]), "exportedTypes", me2));
            incre = new CodeIterationStatement();
            incre.InitStatement = new CodeVariableDeclarationStatement(typeof(int), "i", new CodePrimitiveExpression(0));
            vre = new CodeVariableReferenceExpression("i");
            test = new CodeBinaryOperatorExpression();
            test.Left = vre;
            test.Right = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("exportedTypes"), "Length");
            test.Operator = CodeBinaryOperatorType.LessThan;
            incre.TestExpression = test;
            add = new CodeBinaryOperatorExpression();
            add.Left = vre;
            add.Right = new CodePrimitiveExpression(1);
            add.Operator = CodeBinaryOperatorType.Add;
            incre.IncrementStatement = new CodeAssignStatement(vre, add);
            indx = new CodeIndexerExpression();
            indx.TargetObject = new CodeVariableReferenceExpression("exportedTypes");
            indx.Indices.Add(vre);
            op = new CodeBinaryOperatorExpression();
            op.Left = new CodeMethodInvokeExpression(indx, "GetInterface", new CodePrimitiveExpression(Properties.Settings.Default.InterfaceName));
            op.Right = new CodePrimitiveExpression(null);
            op.Operator = CodeBinaryOperatorType.IdentityInequality;
            CodeTryCatchFinallyStatement tcfs = new CodeTryCatchFinallyStatement();
            tcfs.CatchClauses.Add(new CodeCatchClause());
            tcfs.TryStatements.Add(new CodeVariableDeclarationStatement(typeof(object), "obj", new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Activator)), "CreateInstance", indx)));
            CodeVariableReferenceExpression vre2 = new CodeVariableReferenceExpression("obj");
            tcfs.TryStatements.Add(new CodeVariableDeclarationStatement(typeReference, "interfaceReference", new CodeCastExpression(typeReference, vre2)));
            CodeBinaryOperatorExpression cboe2 = new CodeBinaryOperatorExpression();
            cboe2.Left = new CodeVariableReferenceExpression("interfaceReference");
            cboe2.Right = new CodePrimitiveExpression(null);
            cboe2.Operator = CodeBinaryOperatorType.IdentityInequality;
            CodeStatement[] stm2 = {
                new CodeExpressionStatement(new CodeMethodInvokeExpression(cvre, "Add", new CodeVariableReferenceExpression("interfaceReference")))
            };
            tcfs.TryStatements.Add(new CodeConditionStatement(cboe2, stm2));
            CodeStatement[] stm3 = {
                new CodeConditionStatement(op, tcfs)
            };
            incre.Statements.Add(new CodeConditionStatement(new CodePropertyReferenceExpression(indx, "IsClass"), stm3));
            method.Statements.Add(incre);
            method.Statements.Add(new CodeMethodReturnStatement(cvre));

            mainClass.Members.Add(method);
            unit.Namespaces[0].Types.Add(mainClass);

            StreamWriter sw = new StreamWriter(path);
            provider.GenerateCodeFromCompileUnit(unit, sw, options);
            sw.Close();
        }

        private void CreateAssemblyInfo(List<string> codeFiles, string basePath, CodeDomProvider provider, CodeGeneratorOptions options)
        {
            CodeCompileUnit unit = new CodeCompileUnit();
            AddAssemblyAttribute(unit, typeof(AssemblyTitleAttribute), Properties.Settings.Default.AssemblyTitle);
            AddAssemblyAttribute(unit, typeof (AssemblyCompanyAttribute), Properties.Settings.Default.AssemblyCompany);
            AddAssemblyAttribute(unit, typeof(AssemblyDescriptionAttribute), Properties.Settings.Default.AssemblyDescription);
            AddAssemblyAttribute(unit, typeof(AssemblyProductAttribute), Properties.Settings.Default.AssemblyProduct);
            AddAssemblyAttribute(unit, typeof(AssemblyCopyrightAttribute), @"Copyright © " + Properties.Settings.Default.AssemblyCompany + " " + DateTime.Today.Year);
            AddAssemblyAttribute(unit, typeof(AssemblyTrademarkAttribute), Properties.Settings.Default.AssemblyCompany + " ® All Rights Reserved.");
            AddAssemblyAttribute(unit, typeof(AssemblyVersionAttribute), Properties.Settings.Default.AssemblyVersion);
            AddAssemblyAttribute(unit, typeof(AssemblyFileVersionAttribute), Properties.Settings.Default.AssemblyFileVersion);
            AddAssemblyAttribute(unit, typeof(System.Runtime.InteropServices.GuidAttribute), Properties.Settings.Default.AssemblyGuid);
            AddAssemblyAttribute(unit, typeof(NeutralResourcesLanguageAttribute), Properties.Settings.Default.Language);
            AddAssemblyAttribute(unit, typeof(System.Runtime.InteropServices.ComVisibleAttribute), false);
            AddAssemblyAttribute(unit, typeof(CLSCompliantAttribute), true);
            string path = Path.Combine(basePath, "AssemblyInfo" + codeExtension);
            codeFiles.Add(path);
            StreamWriter sw = new StreamWriter(path);
            provider.GenerateCodeFromCompileUnit(unit, sw, options);
            sw.Close();
        }

        private void CreateProject(List<string> codeFiles, List<string> resxFiles, string basePath)
        {
            Engine eng = new Engine("$(MSBuildBinPath)\\");
            Project proj = new Project(eng);
            proj.DefaultTargets = "Build";

            BuildPropertyGroup bpg = proj.AddNewPropertyGroup(false);
            bpg.AddNewProperty("AssemblyName", Properties.Settings.Default.AssemblyTitle);
            bpg.AddNewProperty("RootNamespace", Properties.Settings.Default.NameSpaceName);
            bpg.AddNewProperty("OutputType", "Library");

            BuildPropertyGroup bpg2 = proj.AddNewPropertyGroup(false);
            bpg2.Condition = " '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' ";
            bpg2.AddNewProperty("OutputPath", "bin\\Debug\\");
            bpg2.AddNewProperty("TreatWarningsAsErrors", "true");
            bpg2.AddNewProperty("CheckForOverflowUnderflow", "true");
            bpg2.AddNewProperty("DebugType", "full");
            bpg2.AddNewProperty("WarningLevel", "4");

            BuildPropertyGroup bpg3 = proj.AddNewPropertyGroup(false);
            bpg3.Condition = " '$(Configuration)|$(Platform)' == 'Release|AnyCPU' ";
            bpg3.AddNewProperty("OutputPath", "bin\\Release\\");
            bpg3.AddNewProperty("TreatWarningsAsErrors", "true");
            bpg3.AddNewProperty("Optimize", "true");
            bpg3.AddNewProperty("DebugType", "pdbonly");
            bpg3.AddNewProperty("WarningLevel", "4");

            proj.AddNewItem("Reference", "System");

            foreach (string codeFile in codeFiles)
            {
                proj.AddNewItem("Compile", Path.GetFileName(codeFile));
            }

            foreach(string resxFile in resxFiles)
            {
                proj.AddNewItem("EmbeddedResource", Path.GetFileName(resxFile));
            }

            if(Properties.Settings.Default.CSharp)
            {
                proj.AddNewImport("$(MSBuildBinPath)\\Microsoft.CSharp.targets", "");
                proj.Save(Path.Combine(basePath, Properties.Settings.Default.AssemblyTitle + ".csproj"));
            }
            else
            {
                proj.AddNewImport("$(MSBuildBinPath)\\Microsoft.VisualBasic.targets", "");
                proj.Save(Path.Combine(basePath, Properties.Settings.Default.AssemblyTitle + ".vbproj"));
            }
        }

        private void AddAssemblyAttribute(CodeCompileUnit unit, Type attribute, object value)
        {
            CodeAttributeDeclaration attribDecl = new CodeAttributeDeclaration(new CodeTypeReference(attribute));
            attribDecl.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(value)));
            unit.AssemblyCustomAttributes.Add(attribDecl);
        }

        private void CreateInnoMessagesFile(StringBuilder sb, string basePath)
        {
            string path = Path.Combine(basePath, "CustomMessages.iss");
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        private void SetProvider()
        {
            if (Properties.Settings.Default.CSharp)
            {
                codeProvider = "csharp";
                codeExtension = ".cs";
            }
            else
            {
                codeProvider = "vb";
                codeExtension = ".vb";
            }
        }

        private void AddLanguage(CultureInfo info)
        {
            if (!dataGrid.Columns.Contains(info.EnglishName))
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.Name = info.EnglishName;
                col.Tag = info;
                col.Width = 230;
                dataGrid.Columns.Insert(dataGrid.Columns.Count - 1, col);
            }
        }

        private void PopulateComboBox()
        {
            cboTranslate.Items.Clear();
            foreach (DataGridViewTextBoxColumn col in dataGrid.Columns)
            {
                if(!col.Name.Equals(colName.Name) && !col.Name.Equals(colComments.Name))
                {
                    cboTranslate.Items.Add(col.Tag);
                }
            }

            if(cboTranslate.Items.Count > 0)
            {
                cboTranslate.SelectedIndex = 0;
            }
        }
    }
}

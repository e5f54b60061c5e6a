using System;

using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NCMacro;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using ParameterManager;
using NC_UploadDownload;

namespace GarvoFen
{
    public class NCWebContent : NCContentControl
    {
        #region Membres

        SylarelInteraction _SylarelInteractionInstance = null;

        public string ActiveGML = string.Empty;

        public Hashtable Tags = new Hashtable();

        HtmlElement ActiveCommandElement = null;

        private System.ComponentModel.IContainer components = null;

        internal WebContentCommandCollection ToolbarCommands = new WebContentCommandCollection();

        private System.Windows.Forms.ToolStrip toolStrip1;

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;

        private System.Windows.Forms.WebBrowser webBrowser1;

        /// <summary>
        /// The URL that the host opened in this content; only pages from its site may call
        /// CreateObject.
        /// </summary>
        private Uri OpenedUri = null;
        #endregion;

        #region Properties



        public bool IsWebContent
        {
            get
            {
                return true;
            }
        }



        public bool OwnerObjectIsSylarel
        {
            get
            {
                return OwnerObject is NCMacro.NCSObj;
            }
        }


        #endregion;

        #region Public Methodfs



        public NCWebContent()
            : base()
        {
            InitializeComponent();
            webBrowser1.ProgressChanged += new WebBrowserProgressChangedEventHandler(webBrowser1_ProgressChanged);
            webBrowser1.NewWindow += new CancelEventHandler(webBrowser1_NewWindow);
            toolStrip1.Visible = false;
            toolStripContainer1.LeftToolStripPanelVisible = false;
            toolStripContainer1.RightToolStripPanelVisible = false;
            toolStripContainer1.BottomToolStripPanelVisible = false;
            toolStripContainer1.TopToolStripPanelVisible = false;
            toolStrip1.Cursor = Cursors.Default;

        }

        void webBrowser1_NewWindow(object sender, CancelEventArgs e)
        {
        }

        void ActiveCommandElement_Click(object sender, HtmlElementEventArgs e)
        {
            if (ActiveCommandElement != null)
            {
                // The page places its command in the value attribute of _SylarelCommand and clicks
                // the element.
                string ret = ActiveCommandElement.GetAttribute("value");
                OnSylarelCommand(ret);
            }

        }

        /// <summary>
        /// Kullanıcı tarafından seçilmiş olan bir komutu çalıştırır
        /// </summary>
        /// <param name="command"></param>
        public void OnSylarelCommand(string command)
        {

            //InvokeRequired gerektiğinde dışarıdan çağırıldı ise birlikte çalıştırmak için kullanılmıştır. (thread safe)
            if (this.InvokeRequired)
            {
                this.Invoke(new RunVoidStringDelegate(OnSylarelCommand), command);
                return;
            }

            // Only __StartMove, __Close, SelectPoint, GetPolygon, GetPolyline and GetObjectGml are
            // handled; any other command, or none, is ignored.
            ParameterParserLite parser = new ParameterParserLite(command);
            if (parser["Command"] != null)
            {
                if (parser["Command"] == "__StartMove")
                {
                    // This moves the parent form, not this control.
                    User32Lib.StartMove(this.ParentContentForm.Handle);
                    return;
                }
                if (parser["Command"] == "__Close")
                {
                    if (this.ParentContentForm is IGisaraForm)
                    {
                        ((IGisaraForm)this.ParentContentForm).CloseCurrent();
                    }
                    return;
                }
                if (parser["Command"] == "SelectPoint")
                {
                    if (OwnerObjectIsSylarel)
                    {
                        SylarelInteraction.SelectSylarelObjResult rs = this.SylarelInteractionInstance.SelectPoint(this.ParentContentForm);
                        string literal = string.Empty;
                        // The literal stays empty when the pick is not ready or is not a point, so
                        // the target field is cleared.
                        if (rs.IsReady && rs.isPoint)
                        {
                            literal = rs.GetLiteString();
                        }

                        if (parser["ResetValue"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["ResetValue"]).SetAttribute("value", "");
                        }
                        if (parser["TargetText"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["TargetText"]).SetAttribute("value", literal);
                        }


                    }
                    else
                    {
                        // Without a Sylarel owner, both fields are cleared and no pick is made.
                        if (parser["ResetValue"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["ResetValue"]).SetAttribute("value", "");
                        }
                        if (parser["TargetText"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["TargetText"]).SetAttribute("value", "");
                        }
                    }


                    return;
                }
                if (parser["Command"] == "GetPolygon" || parser["Command"] == "GetPolyline")
                {
                    if (OwnerObjectIsSylarel)
                    {
                        SylarelInteraction.SelectSylarelObjResult rs = this.SylarelInteractionInstance.DrawInSylarel(this.ParentContentForm, "{F2}");
                        string literal = string.Empty;
                        if (rs.IsReady && !rs.isPoint)
                        {

                            // The shape must also convert; if SetPolygon or SetPolyline returns
                            // false, the target field is cleared.
                            if (parser["Command"] == "GetPolygon" && rs.SetPolygon())
                            {
                                literal = rs.GetLiteString();
                            }
                            else if (parser["Command"] == "GetPolyline" && rs.SetPolyline())
                            {
                                literal = rs.GetLiteString();
                            }

                        }
                        if (parser["ResetValue"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["ResetValue"]).SetAttribute("value", "");
                        }
                        if (parser["TargetText"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["TargetText"]).SetAttribute("value", literal);
                        }


                    }
                    else
                    {
                        if (parser["ResetValue"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["ResetValue"]).SetAttribute("value", "");
                        }
                        if (parser["TargetText"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["TargetText"]).SetAttribute("value", "");
                        }
                    }
                    return;
                }
                if (parser["Command"] == "GetObjectGml")
                {
                    if (OwnerObjectIsSylarel)
                    {
                        string typeStr = parser["ObjectTypes"];
                        SylarelInteraction.SelectSylarelObjResult rs = this.SylarelInteractionInstance.SelectSylarelObj(this.ParentContentForm, "Obje Seçiniz", typeStr);
                        // Unlike the other commands, a cancelled object pick leaves both fields
                        // untouched.
                        if (rs.IsReady)
                        {
                            string literal = rs.GetLiteString();
                            if (parser["ResetValue"] != null)
                            {
                                webBrowser1.Document.GetElementById(parser["ResetValue"]).SetAttribute("value", "");
                            }
                            if (parser["TargetText"] != null)
                            {
                                webBrowser1.Document.GetElementById(parser["TargetText"]).SetAttribute("value", literal);
                            }
                        }
                    }
                    else
                    {
                        if (parser["ResetValue"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["ResetValue"]).SetAttribute("value", "");
                        }
                        if (parser["TargetText"] != null)
                        {
                            webBrowser1.Document.GetElementById(parser["TargetText"]).SetAttribute("value", "");
                        }
                    }
                    return;
                }
            }
        }



        #endregion;




        #region WebContent Interface

        /// <summary>
        /// Create Object from Progid, for a page from the site that the host opened
        /// </summary>
        /// <param name="ObjectName">ProgId of the Object</param>
        /// <returns>Created Object</returns>
        public object CreateObject(string ObjectName)
        {
            // Page script reaches this method through ObjectForScripting. The call succeeds only
            // while the current page has the same scheme, host and port as the last URL given to
            // NavigateURL, compared case-insensitively. A page on the same host but reached over
            // https instead of http, or on another port, gets UnauthorizedAccessException.
            if (OpenedUri == null || webBrowser1.Url == null || Uri.Compare(webBrowser1.Url, OpenedUri, UriComponents.SchemeAndServer, UriFormat.UriEscaped, StringComparison.OrdinalIgnoreCase) != 0)
            {
                throw new UnauthorizedAccessException(ObjectName);
            }
            // Type.GetTypeFromProgID returns null for an unknown ProgID, and
            // Activator.CreateInstance then throws ArgumentNullException.
            return Activator.CreateInstance(Type.GetTypeFromProgID(ObjectName));
        }

        /// <summary>
        /// Downloads the requested file, if file is a zip file it can be extracted with Unzip parameter.
        /// </summary>
        /// <param name="DownloadUrl">File URL to download</param>
        public void Download(string DownloadUrl)
        {
            Download(DownloadUrl, string.Empty, false, string.Empty);
        }

        /// <summary>
        /// Downloads the requested file, if file is a zip file it can be extracted with Unzip parameter. 
        /// </summary>
        /// <param name="DownloadUrl">File URL to download</param>
        /// <param name="Unzip">If true and file is a ZIP archive it will be extracted</param>
        public void Download(string DownloadUrl, bool Unzip)
        {
            Download(DownloadUrl, string.Empty, Unzip, string.Empty);
        }

        /// <summary>
        /// Downloads the requested file to the specefied path. 
        /// </summary>
        /// <param name="DownloadUrl">File URL to download</param>
        /// <param name="SaveTarget">Save Path, if not specified "Users\[Username]\Downloads\" will used</param>
        public void Download(string DownloadUrl, string SaveTarget)
        {
            Download(DownloadUrl, SaveTarget, false, string.Empty);
        }

        /// <summary>
        /// Downloads the requested file, if requested file is a zip file it can be extracted with the specefied path.
        /// </summary>
        /// <param name="DownloadUrl">File URL to download</param>
        /// <param name="SaveTarget">Save Path, if not specified "Users\[Username]\Downloads\" will used</param>
        /// <param name="Unzip">If true and file is a ZIP archive it will be extracted</param>
        public void Download(string DownloadUrl, string SaveTarget, bool Unzip)
        {
            Download(DownloadUrl, SaveTarget, Unzip, string.Empty);
        }

        /// <summary>
        /// Downloads the requested file, if requested file is a zip file it can be extracted with the specefied path.
        /// </summary>
        /// <param name="DownloadUrl">File URL to download</param>
        /// <param name="SaveTarget">Save Path, if not specified "Users\[Username]\Downloads\" will used</param>
        /// <param name="Unzip">If true and file is a ZIP archive it will be extracted</param>
        /// <param name="ZipPath">If file is a ZIP archive Unzip path relatively to save path </param>
        public void Download(string DownloadUrl, string SaveTarget, bool Unzip, string ZipPath)
        {
            NC_UploadDownload.DownloadArgumentBuilder argForm = new DownloadArgumentBuilder();
            // Eksik URL lerde, Kapalı proje dosyaları
            try
            {
                // A URL that new Uri rejects is treated as relative to the folder of the current
                // page, so a page must already be loaded.
                Uri test = new Uri(DownloadUrl);
            }
            catch
            {
                string currentUrl = this.webBrowser1.Url.ToString();
                int index = currentUrl.LastIndexOf("/");
                // Trailing slashes are trimmed before one is added. From a page ending in
                // app/page.aspx, "file.zip" becomes app/file.zip.
                DownloadUrl = currentUrl.Substring(0, index).TrimEnd(new char[] { '/' }) + "/" + DownloadUrl;
            }

            argForm.DownloadWebSiteUrl = DownloadUrl;
            argForm.DownloadFileUnzip = Unzip;
            argForm.DownloadFileZipPath = ZipPath;
            argForm.DownloadFileTargetPath = SaveTarget;
            argForm.StartDownloadProcess();
        }


        /// <summary>
        /// Shows new web content window.
        /// </summary>
        /// <param name="URL">Window URL</param>
        /// <param name="Title">Window Title</param>
        public void ShowWindow(string URL, string Title, string GMLStr, string WindowParams)
        {
            WebWindow ww = new WebWindow();
            ww.OwnerObject = OwnerObject;
            // An empty title lets the window take its title from the loaded document.
            ww.TextSetFromWebDoucment = string.IsNullOrEmpty(Title);
            ww.Text = Title;
            ww.WebContentForm.ActiveGML = GMLStr;
            // Eksik URL lerde, Kapalı proje dosyaları
            try
            {
                Uri test = new Uri(URL);
            }
            catch
            {
                string currentUrl = this.webBrowser1.Url.ToString();
                int index = currentUrl.LastIndexOf("/");
                URL = currentUrl.Substring(0, index).TrimEnd(new char[] { '/' }) + "/" + URL;
            }

            ww.WebContentForm.NavigateURL(URL);
            ParameterParserLite parser = new ParameterParserLite(WindowParams, '=', ',');
            try
            {
                if (parser["Width"] != null)
                {
                    // "px" is stripped, so "400px" and "400" both give 400.
                    ww.Width = Convert.ToInt32(parser["Width"].Replace("px", ""));
                }
                if (parser["Height"] != null)
                {
                    ww.Height = Convert.ToInt32(parser["Height"].Replace("px", ""));
                }
                if (parser["Resizable"] != null && (parser["Resizable"] == "0" || parser["Resizable"] == "no"))
                {
                    ww.FormBorderStyle = FormBorderStyle.Fixed3D;
                }
            }
            catch { }
            ww.Show();
        }

        /// <summary>
        /// Add new command to current webcontent
        /// </summary>
        /// <param name="Command">Command to be added</param>
        /// <returns>If command added return true false if not.</returns>
        public bool AddCommand(WebContentCommand Command)
        {
            if (this.InvokeRequired)
            {
                RunAddRemoveWebCommand d = new RunAddRemoveWebCommand(AddCommand);
                return (bool)this.Invoke(d, new object[] { Command });
            }
            // A CommandId that is already present adds nothing and returns false, so the first
            // command with that id is kept.
            if (ToolbarCommands.ContainsKey(Command.CommandId))
            {
                return false;
            }
            ToolbarCommands.Add(Command);
            return AddCommandToToolbar(Command);
        }


        /// <summary>
        /// Add all commands of the collection to current webcontent
        /// </summary>
        /// <param name="webContentCommandCollection">Commands to be added</param>
        public void AddCommandRange(WebContentCommandCollection webContentCommandCollection)
        {
            foreach (WebContentCommand command in webContentCommandCollection.Values)
            {
                AddCommand(command);
            }
        }

        /// <summary>
        /// Add Toolbar items to toolbar 
        /// </summary>
        /// <param name="Command"></param>
        /// <returns></returns>
        public bool AddCommandToToolbar(WebContentCommand Command)
        {
            if (this.InvokeRequired)
            {
                RunAddRemoveWebCommand d = new RunAddRemoveWebCommand(AddCommandToToolbar);
                return (bool)this.Invoke(d, new object[] { Command });
            }

            ToolStripItemCollection toolStripItems = this.toolStrip1.Items;

            bool IsMenu = false;
            if (!string.IsNullOrEmpty(Command.ParentMenuPath))
            {
                // Segments are separated by "//", and empty ones are dropped. "Tools//Export"
                // finds or creates the menu Tools on the toolbar, then Export under it, and the
                // command becomes a menu item there.
                string[] menuItems = Command.ParentMenuPath.Split(new string[] { "//" }, StringSplitOptions.RemoveEmptyEntries);
                for (int ix = 0; ix < menuItems.Length; ix++)
                {
                    string mname = menuItems[ix];
                    // Find searches only the current level, matching by Name, which is set only on
                    // menus created here.
                    ToolStripItem[] menu = toolStripItems.Find(mname, false);
                    if (menu != null && menu.Length > 0)
                    {
                        toolStripItems = (menu[0] as ToolStripMenuItem).DropDownItems;
                    }
                    else
                    {
                        ToolStripMenuItem newMenu = new ToolStripMenuItem();
                        newMenu.Text = mname;
                        newMenu.Name = mname;
                        toolStripItems.Add(newMenu);
                        toolStripItems = newMenu.DropDownItems;
                    }
                    IsMenu = true;
                }
            }

            ToolStripItem newItem = null;
            // A command without a menu path becomes a toolbar button.
            if (IsMenu)
            {
                newItem = new ToolStripMenuItem(Command.Text);
            }
            else
            {
                newItem = new ToolStripButton(Command.Text);
            }
            toolStripItems.Add(newItem);
            newItem.Tag = Command;
            Command.TagOwner = newItem;
            newItem.Click += new EventHandler(item_Click);
            // The toolbar and its top panel stay hidden until the first command is added.
            toolStrip1.Visible = true;
            toolStripContainer1.TopToolStripPanelVisible = true;
            // Enabled is computed from the page's CApplication, CRootURL and CSession fields.
            // Before the document loads these read as empty, so DocumentCompleted computes it
            // again.
            newItem.Enabled = Command.IsReady(GetCurrentApplicationNameFromFramworkPage(), GetCurrentRootURLNameFromFramworkPage(), GetCurrentSessionIdFromFramworkPage());
            return true;

        }
        #endregion
        #region Thread Safety and Helper methods

        public void NavigateURL(string URL)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RunVoidStringDelegate(NavigateURL), URL);
            }
            else
            {
                try
                {
                    // "{P@" placeholders are expanded by Parameter. If that throws, the URL is
                    // used unexpanded.
                    if (!string.IsNullOrEmpty(URL) && URL.IndexOf("{P@") != -1)
                    {
                        try
                        {
                            Parameter parameter = new Parameter("PS", true);
                            URL = parameter.Format(URL);
                        }
                        catch
                        {
                        }
                    }
                    // An empty URL, whether given that way or produced by formatting, shows an
                    // error and leaves both the page and OpenedUri unchanged.
                    if (string.IsNullOrEmpty(URL))
                    {
                        System.Windows.Forms.MessageBox.Show("GISARA içinde açılacak URL boş olamaz.", "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        // OpenedUri changes only here; links the page follows afterwards leave it
                        // as it was.
                        OpenedUri = new Uri(URL);
                        this.webBrowser1.Url = OpenedUri;
                    }
                }
                catch (Exception ex)
                {
                    // new Uri throws for relative or malformed text, so such a URL shows this
                    // message and nothing navigates.
                    System.Windows.Forms.MessageBox.Show(URL + "\r\n" + ex.ToString() + " Hatalı URL ", "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        private void SetActiveElement()
        {
            if (ActiveCommandElement != null)
            {
                // Unhooking with a new delegate instance works because delegates compare equal by
                // target and method. This keeps repeated calls from adding the handler twice.
                ActiveCommandElement.Click -= new HtmlElementEventHandler(ActiveCommandElement_Click);
            }
            // Exposes this control's public methods to page script as window.external.
            this.webBrowser1.ObjectForScripting = this;
            ActiveCommandElement = webBrowser1.Document.GetElementById("_SylarelCommand");
            if (ActiveCommandElement != null)
            {
                ActiveCommandElement.Click += new HtmlElementEventHandler(ActiveCommandElement_Click);
            }
            // A non-empty ActiveGML is written into the GEODATA field after every load.
            if (!string.IsNullOrEmpty(ActiveGML))
            {
                HtmlElement gml = webBrowser1.Document.GetElementById("GEODATA");
                if (gml != null)
                {
                    gml.SetAttribute("value", ActiveGML);
                }
            }
        }

        /// <summary>
        /// Returns NC*SObj interface 
        /// </summary>
        public SylarelInteraction SylarelInteractionInstance
        {
            get
            {
                // Created once, on first use. It stays null while the owner is not an NCSObj, so
                // callers check OwnerObjectIsSylarel first.
                if (this.OwnerObjectIsSylarel && this._SylarelInteractionInstance == null)
                {
                    this._SylarelInteractionInstance = new SylarelInteraction(this.OwnerObject as NCMacro.NCSObj);
                }
                return this._SylarelInteractionInstance;
            }
        }

        public event EventHandler OnDocumentCompleted;

        public string GetCurrentApplicationNameFromFramworkPage()
        {
            if (this.InvokeRequired)
            {
                return (this.Invoke(new RunGetStringValueDelegate(GetCurrentApplicationNameFromFramworkPage))) as string;
            }
            else
            {
                if (webBrowser1.Document != null)
                {
                    HtmlElement currentHtmlDocument = webBrowser1.Document.GetElementById("CApplication");
                    if (currentHtmlDocument != null)
                    {
                        return currentHtmlDocument.GetAttribute("value");
                    }
                }
                return string.Empty;
            }
        }

        public string GetCurrentURL()
        {
            if (this.InvokeRequired)
            {
                return (this.Invoke(new RunGetStringValueDelegate(GetCurrentURL))) as string;
            }
            else
            {
                return this.webBrowser1.Url.ToString();
            }

        }

        public Uri GetCurrentUri()
        {
            if (this.InvokeRequired)
            {
                return (this.Invoke(new RunGetUriValueDelegate(GetCurrentUri))) as Uri;
            }
            else
            {
                return this.webBrowser1.Url;
            }
        }

        public string GetCurrentRootURLNameFromFramworkPage()
        {
            if (this.InvokeRequired)
            {
                return (this.Invoke(new RunGetStringValueDelegate(GetCurrentRootURLNameFromFramworkPage))) as string;
            }
            else
            {
                if (webBrowser1.Document != null)
                {
                    HtmlElement currentHtmlDocument = webBrowser1.Document.GetElementById("CRootURL");
                    if (currentHtmlDocument != null)
                    {
                        return currentHtmlDocument.GetAttribute("value");
                    }
                }
                return string.Empty;
            }
        }

        public string GetCurrentSessionIdFromFramworkPage()
        {
            if (this.InvokeRequired)
            {
                return (this.Invoke(new RunGetStringValueDelegate(GetCurrentSessionIdFromFramworkPage))) as string;
            }
            else
            {
                if (webBrowser1.Document != null)
                {
                    HtmlElement currentHtmlDocument = webBrowser1.Document.GetElementById("CSession");
                    if (currentHtmlDocument != null)
                    {
                        return currentHtmlDocument.GetAttribute("value");
                    }
                }
                return string.Empty;
            }
        }

        public Control GetCurrentWebContentControl()
        {
            if (this.InvokeRequired)
            {
                return (this.Invoke(new RunGetControlValueDelegate(GetCurrentWebContentControl))) as Control;
            }
            else
            {
                return this.webBrowser1;
            }
        }

        public void CallBackMethodInThread(CallBackInThreadDelegate CallBackMethod, object CallBackValue)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RunCallBackInDelegate(CallBackMethodInThread), new object[] { CallBackMethod, CallBackValue });
            }
            else
            {
                CallBackMethod(CallBackValue);
            }
        }

        public string GetCurrentPageTitle()
        {
            if (this.InvokeRequired)
            {
                return (this.Invoke(new RunGetStringValueDelegate(GetCurrentPageTitle))) as string;
            }
            else
            {
                if (this.webBrowser1.Document != null && this.webBrowser1.Document.Title != null)
                {
                    return this.webBrowser1.Document.Title;
                }
                return string.Empty;
            }
        }
        public void AddControl(Control NetControl)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RunVoidAddControlDelegate(AddControl), new object[] { NetControl });
            }
            else
            {
                this.Controls.Add(NetControl);
            }
        }

        public void RemoveControl(Control NetControl)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new RunVoidRemoveControlDelegate(RemoveControl), new object[] { NetControl });
            }
            else
            {
                // Only a direct child that is this very control is removed; any other control is
                // ignored.
                foreach (Control c in this.Controls)
                {
                    if (c == NetControl)
                    {
                        this.Controls.Remove(c);
                        break;
                    }
                }
            }
        }


        #endregion;


        #region Events
        void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            SetActiveElement();
            if (OnDocumentCompleted != null)
            {
                OnDocumentCompleted(this, EventArgs.Empty);
            }

            if (this.ToolbarCommands != null && this.ToolbarCommands.Count > 0)
            {
                //Document handle olana kadar Enabled özellikeri görünmeyen butonlarda enabled olmuyordu, bu nedenle ikinci bir kez kontrol ediliyor.
                string applicationName = this.GetCurrentApplicationNameFromFramworkPage();
                // The three field values are read once and used for every command.
                string rootUrl = this.GetCurrentRootURLNameFromFramworkPage();
                string sessionId = this.GetCurrentSessionIdFromFramworkPage();
                foreach (WebContentCommand command in this.ToolbarCommands.Values)
                {
                    command.TagOwner.Enabled = command.IsReady(applicationName, rootUrl, sessionId);
                }
            }
        }

        #endregion;

        void webBrowser1_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            // The command element is hooked as soon as it exists, before the document completes,
            // so page clicks work during loading.
            if (this.webBrowser1.Document != null && this.webBrowser1.Document.GetElementById("_SylarelCommand") != null)
            {
                SetActiveElement();
            }
        }

        void item_Click(object sender, EventArgs e)
        {

            ToolStripItem item = sender as ToolStripItem;
            WebContentCommand Command = item.Tag as WebContentCommand;

            // Placeholders take the page's field values, or empty strings when those fields are
            // missing.
            string CommandUrlParametrized = Command.CommandUrl.Replace("{Session}", this.GetCurrentSessionIdFromFramworkPage()).Replace("{Url}", this.GetCurrentRootURLNameFromFramworkPage()).Replace("{Application}", this.GetCurrentApplicationNameFromFramworkPage());
            SylarelInteraction.SelectSylarelObjResult result;
            string executeType = Command.CommandExecuteParameters["Type"];

            NCParameter sylarelParameters = null;
            // The parameter object exists only for RunMacroFile with a Sylarel owner. Every
            // SetValue call below is reached only in that case, because the other paths return
            // earlier.
            if (executeType == "RunMacroFile" && this.OwnerObjectIsSylarel)
            {
                sylarelParameters = new NCParameterClass();
            }

            string gmlStr = string.Empty;
            if (!string.IsNullOrEmpty(Command.CommandExecuteParameters["GetId"]))
            {
                if (this.OwnerObjectIsSylarel)
                {
                    result = this.SylarelInteractionInstance.SelectSylarelObj(this.ParentContentForm, "Obje Seçiniz", Command.CommandExecuteParameters["GetIdTypes"]);
                    if (result.IsReady && result.SelObj != null)
                    {
                        string objectType = result.SelObj.cls;
                        string objectId = result.SelObj.objname;
                        // GetId "1" accepts any class; any other value must equal the class name,
                        // ignoring case. A mismatch ends the command silently.
                        if (Command.CommandExecuteParameters["GetId"] != "1" && !Command.CommandExecuteParameters["GetId"].Equals(objectType, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return;
                        }
                        if (CommandUrlParametrized.IndexOf("{OBJE}") != -1 && string.IsNullOrEmpty(objectType))
                        {
                            return;
                        }
                        if (CommandUrlParametrized.IndexOf("{ID}") != -1 && string.IsNullOrEmpty(objectId))
                        {
                            return;
                        }
                        if (executeType == "RunMacroFile")
                        {
                            sylarelParameters.SetValue("{OBJE}", objectType);
                            sylarelParameters.SetValue("{ID}", objectId);
                        }
                        CommandUrlParametrized = CommandUrlParametrized.Replace("{OBJE}", objectType).Replace("{ID}", objectId);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }


            if (!string.IsNullOrEmpty(Command.CommandExecuteParameters["GetGML"]))
            {
                if (this.OwnerObjectIsSylarel)
                {
                    try
                    {
                        SylarelInteraction.SelectSylarelObjResult rs = null;
                        // After ToLower under a Turkish culture, "POLYLINE" becomes "polylıne" and
                        // "POINT" becomes "poınt". Mapping ı to i makes them match the names
                        // below.
                        string gmlParameter = Command.CommandExecuteParameters["GetGML"].Trim().ToLower().Replace("ı", "i");
                        if (gmlParameter == "gml")
                        {
                            rs = this.SylarelInteractionInstance.DrawInSylarel(this.ParentContentForm, "{F2}");
                            if (rs.IsReady)
                            {
                                gmlStr = rs.GML;
                            }
                        }
                        else if (gmlParameter == "polygon")
                        {
                            rs = this.SylarelInteractionInstance.DrawInSylarel(this.ParentContentForm, "{F2}");

                            if (rs.SetPolygon())
                            {
                                gmlStr = rs.GML;
                            }
                        }
                        else if (gmlParameter == "polyline")
                        {
                            rs = this.SylarelInteractionInstance.DrawInSylarel(this.ParentContentForm, "{F2}");

                            if (rs.SetPolyline())
                            {
                                gmlStr = rs.GML;
                            }
                        }
                        else if (gmlParameter == "point")
                        {
                            rs = this.SylarelInteractionInstance.SelectPoint(this.ParentContentForm);
                            if (rs.IsReady && rs.isPoint)
                            {
                                gmlStr = rs.GML;
                            }
                        }
                        else
                        {
                            // An unrecognised GetGML value still draws, but sends LitePointList
                            // instead of GML.
                            rs = this.SylarelInteractionInstance.DrawInSylarel(this.ParentContentForm, "{F2}");
                            if (rs.IsReady)
                            {
                                gmlStr = rs.LitePointList;
                            }
                        }
                        // Nothing is drawn or picked means no window opens and no macro runs.
                        if (string.IsNullOrEmpty(gmlStr))
                        {
                            return;
                        }
                        if (executeType == "RunMacroFile")
                        {
                            sylarelParameters.SetValue("{GML}", gmlStr);
                        }
                    }
                    finally
                    {
                        // The toolbar is shown again even on an early return or an exception.
                        toolStrip1.Visible = true;
                    }
                }
                else
                {
                    return;
                }
            }

            // Any Type other than RunMacroFile, including a missing one, opens a WebWindow.
            // RunMacroFile without a Sylarel owner does nothing, and with one the parametrized URL
            // is run as the macro file.
            if (executeType != "RunMacroFile")
            {
                ShowWindow(CommandUrlParametrized, Command.Text, gmlStr, Command.CommandExecuteParameters["Window"] != null ? Command.CommandExecuteParameters["Window"] : string.Empty);
            }
            else if (this.OwnerObjectIsSylarel)
            {
                sylarelParameters.SetValue("{Session}", this.GetCurrentSessionIdFromFramworkPage());
                sylarelParameters.SetValue("{Url}", this.GetCurrentRootURLNameFromFramworkPage());
                sylarelParameters.SetValue("{Application}", this.GetCurrentApplicationNameFromFramworkPage());
                (this.SylarelInteractionInstance.sylarel).RunMacroFile(CommandUrlParametrized);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed by base.Dispose; components holds only designer
            // components.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(864, 733);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.webBrowser1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(864, 733);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(864, 758);
            this.toolStripContainer1.TabIndex = 2;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ShowItemToolTips = false;
            this.toolStrip1.Size = new System.Drawing.Size(111, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // NCWebContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "NCWebContent";
            this.Size = new System.Drawing.Size(864, 758);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

        }

       


    }
}

public class NoSystemMenuException : Exception
{
    public NoSystemMenuException()
    {
    }
}

using System.Text;
using System.Resources;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace Languages
{
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class Turkish : ILanguage
    {
        private ResourceManager resourceMan;
        private CultureInfo resourceCulture;
        public Turkish()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Languages.Turkish", typeof(Turkish).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.Globalization.CultureInfo Culture
        {
            get
            {
                if (object.ReferenceEquals(resourceCulture, null))
                {
                    CultureInfo temp = new CultureInfo("tr");
                    resourceCulture = temp;
                }
                return resourceCulture;
            }
        }
        public string res_AdressServers
        {
            get
            {
                return ResourceManager.GetString("res_AdressServers", resourceCulture);
            }
        }
        public string res_btnCancel
        {
            get
            {
                return ResourceManager.GetString("res_btnCancel", resourceCulture);
            }
        }
        public string res_btnOK
        {
            get
            {
                return ResourceManager.GetString("res_btnOK", resourceCulture);
            }
        }
        public string res_Languages
        {
            get
            {
                return ResourceManager.GetString("res_Languages", resourceCulture);
            }
        }
        public string res_Loading
        {
            get
            {
                return ResourceManager.GetString("res_Loading", resourceCulture);
            }
        }
        public string res_AboutText
        {
            get
            {
                return ResourceManager.GetString("res_AboutText", resourceCulture);
            }
        }
        public string res_MnuHelp
        {
            get
            {
                return ResourceManager.GetString("res_MnuHelp", resourceCulture);
            }
        }
        public string res_MnuProjFromProject
        {
            get
            {
                return ResourceManager.GetString("res_MnuProjFromProject", resourceCulture);
            }
        }
        public string res_MnuProjMain
        {
            get
            {
                return ResourceManager.GetString("res_MnuProjMain", resourceCulture);
            }
        }
        public string res_MnuProjSet
        {
            get
            {
                return ResourceManager.GetString("res_MnuProjSet", resourceCulture);
            }
        }
        public string res_MnuUsageRestrictions
        {
            get
            {
                return ResourceManager.GetString("res_MnuUsageRestrictions", resourceCulture);
            }
        }
        public string res_NoResults
        {
            get
            {
                return ResourceManager.GetString("res_NoResults", resourceCulture);
            }
        }
        public string res_NoResultsMessage
        {
            get
            {
                return ResourceManager.GetString("res_NoResultsMessage", resourceCulture);
            }
        }
        public string res_OpenInfoMessage
        {
            get
            {
                return ResourceManager.GetString("res_OpenInfoMessage", resourceCulture);
            }
        }
        public string res_ProjAskAlways
        {
            get
            {
                return ResourceManager.GetString("res_ProjAskAlways", resourceCulture);
            }
        }
        public string res_ProjDlgInfo
        {
            get
            {
                return ResourceManager.GetString("res_ProjDlgInfo", resourceCulture);
            }
        }
        public string res_Proxy
        {
            get
            {
                return "Vekil Sunucu Ayarları";
            }
        }
        public string res_Results
        {
            get
            {
                return ResourceManager.GetString("res_Results", resourceCulture);
            }
        }
        public string res_Search
        {
            get
            {
                return ResourceManager.GetString("res_Search", resourceCulture);
            }
        }
        public string res_SearchCriteria
        {
            get
            {
                return ResourceManager.GetString("res_SearchCriteria", resourceCulture);
            }
        }
        public string res_SelectFromScreen
        {
            get
            {
                return ResourceManager.GetString("res_SelectFromScreen", resourceCulture);
            }
        }
        public string res_SelectLanguage
        {
            get
            {
                return ResourceManager.GetString("res_SelectLanguage", resourceCulture);
            }
        }
        public string res_SelectMapServer
        {
            get
            {
                return ResourceManager.GetString("res_SelectMapServer", resourceCulture);
            }
        }
        public string res_SelectServer
        {
            get
            {
                return ResourceManager.GetString("res_SelectServer", resourceCulture);
            }
        }
        public string Title
        {
            get
            {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        public string SelectLanguageLink
        {
            get
            {
                return ResourceManager.GetString("SelectLanguageLink", resourceCulture);
            }
        }
        public string NameColumn
        {
            get
            {
                return ResourceManager.GetString("NameColumn", resourceCulture);
            }
        }
        public string CommentsColumn
        {
            get
            {
                return ResourceManager.GetString("CommentsColumn", resourceCulture);
            }
        }
        public string ImportButton
        {
            get
            {
                return ResourceManager.GetString("ImportButton", resourceCulture);
            }
        }
        public string OptionsButton
        {
            get
            {
                return ResourceManager.GetString("OptionsButton", resourceCulture);
            }
        }
        public string GenerateButton
        {
            get
            {
                return ResourceManager.GetString("GenerateButton", resourceCulture);
            }
        }
        public string AddLanguageButton
        {
            get
            {
                return ResourceManager.GetString("AddLanguageButton", resourceCulture);
            }
        }
        public string RemoveLanguageButton
        {
            get
            {
                return ResourceManager.GetString("RemoveLanguageButton", resourceCulture);
            }
        }
        public string RemoveRowsButton
        {
            get
            {
                return ResourceManager.GetString("RemoveRowsButton", resourceCulture);
            }
        }
        public string TranslateButton
        {
            get
            {
                return ResourceManager.GetString("TranslateButton", resourceCulture);
            }
        }
        public string FromLabel
        {
            get
            {
                return ResourceManager.GetString("FromLabel", resourceCulture);
            }
        }
        public string PoweredByLabel
        {
            get
            {
                return ResourceManager.GetString("PoweredByLabel", resourceCulture);
            }
        }
        public string AutoImportCheckBox
        {
            get
            {
                return ResourceManager.GetString("AutoImportCheckBox", resourceCulture);
            }
        }
        public string SelectRowsTranslateMessage
        {
            get
            {
                return ResourceManager.GetString("SelectRowsTranslateMessage", resourceCulture);
            }
        }
        public string TwoLanguagesTranslateMessage
        {
            get
            {
                return ResourceManager.GetString("TwoLanguagesTranslateMessage", resourceCulture);
            }
        }
        public string NullStringsCommentsMessage
        {
            get
            {
                return ResourceManager.GetString("NullStringsCommentsMessage", resourceCulture);
            }
        }
        public string SelectFolderMessage
        {
            get
            {
                return ResourceManager.GetString("SelectFolderMessage", resourceCulture);
            }
        }
        public bool IsDefault
        {
            get
            {
                return false;
            }
        }
        public override string ToString()
        {
            return Culture.EnglishName;
        }
    }
}

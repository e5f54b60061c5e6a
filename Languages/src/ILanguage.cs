/*
 * Defines the read-only contract each language class fulfils: a resource manager and a culture,
 * then one string getter per interface label or message, plus a default flag. Callers hold an
 * ILanguage and read text through its properties, so switching language means swapping the
 * instance. In the shown implementations, the manager and culture are built lazily on first read
 * and cached in fields. Each string getter asks the manager for a key spelled like the property
 * itself.
 */
using System.Resources;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Globalization;

namespace Languages
{
    /// <summary>
    /// Implemented by each language class and found by reflection, so a new language needs only a
    /// public class with a parameterless constructor in this assembly.
    /// </summary>
    public interface ILanguage
    {
        /// <summary>
        /// The shown implementations build this on first use with base name "Languages." plus the
        /// class name from this assembly. Each language therefore needs an embedded resource under
        /// that exact name, or lookups throw MissingManifestResourceException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ResourceManager ResourceManager
        {
            get;
        }
        /// <summary>
        /// Built from a neutral two-letter code ("en" or "tr"), and the implementations' ToString
        /// returns its EnglishName.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Globalization.CultureInfo Culture
        {
            get;
        }
        /// <summary>
        /// Each string getter from here on looks up a resource key identical to its property name.
        /// ResourceManager.GetString returns null when the key is absent, so renaming a property
        /// without renaming its key yields null text.
        /// </summary>
        string res_AdressServers
        {
            get;
        }
        string res_btnCancel
        {
            get;
        }
        string res_btnOK
        {
            get;
        }
        string res_Languages
        {
            get;
        }
        /// <summary>
        /// Implementations return a fixed literal here instead of reading the resource file.
        /// </summary>
        string res_Proxy
        {
            get;
        }
        string res_Loading
        {
            get;
        }
        string res_MnuHelp
        {
            get;
        }
        string res_MnuProjFromProject
        {
            get;
        }
        string res_MnuProjMain
        {
            get;
        }
        string res_MnuProjSet
        {
            get;
        }
        string res_MnuUsageRestrictions
        {
            get;
        }
        string res_NoResults
        {
            get;
        }
        string res_AboutText
        {
            get;
        }
        string res_NoResultsMessage
        {
            get;
        }
        string res_OpenInfoMessage
        {
            get;
        }
        string res_ProjAskAlways
        {
            get;
        }
        string res_ProjDlgInfo
        {
            get;
        }
        string res_Results
        {
            get;
        }
        string res_Search
        {
            get;
        }
        string res_SearchCriteria
        {
            get;
        }
        string res_SelectFromScreen
        {
            get;
        }
        string res_SelectLanguage
        {
            get;
        }
        string res_SelectMapServer
        {
            get;
        }
        string res_SelectServer
        {
            get;
        }
        string Title
        {
            get;
        }
        string SelectLanguageLink
        {
            get;
        }
        string NameColumn
        {
            get;
        }
        string CommentsColumn
        {
            get;
        }
        string ImportButton
        {
            get;
        }
        string OptionsButton
        {
            get;
        }
        string GenerateButton
        {
            get;
        }
        string AddLanguageButton
        {
            get;
        }
        string RemoveLanguageButton
        {
            get;
        }
        string RemoveRowsButton
        {
            get;
        }
        string TranslateButton
        {
            get;
        }
        string FromLabel
        {
            get;
        }
        string PoweredByLabel
        {
            get;
        }
        string AutoImportCheckBox
        {
            get;
        }
        /// <summary>
        /// These message strings are read the same way as the labels above. Adding one means adding
        /// it here, to every language class and to each resource file.
        /// </summary>
        string SelectRowsTranslateMessage
        {
            get;
        }
        string TwoLanguagesTranslateMessage
        {
            get;
        }
        string NullStringsCommentsMessage
        {
            get;
        }
        string SelectFolderMessage
        {
            get;
        }
        /// <summary>
        /// Exactly one implementation should return true, since Current.Language falls back to the
        /// first default it finds and stays null if none does.
        /// </summary>
        bool IsDefault
        {
            // English returns true and Turkish returns false, so English is the fallback among the
            // shown languages.
            get;
        }
    }

}

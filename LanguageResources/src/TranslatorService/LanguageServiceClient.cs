/*
 * A SOAP client for one operation, Translate, built on SoapHttpClientProtocol. It sends the AppID,
 * the text and the source and target language codes, and returns the translated string. The
 * endpoint URL comes from the settings when an instance is constructed. The completion event
 * argument classes carry only the base data (error, cancellation and user state) and have no
 * result property.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Languages.TranslatorService
{
    /// <summary>
    /// Client of the translator web service; its address is the setting Language_TranslatorService_Soap.
    /// </summary>
    [WebServiceBinding(Name = "BasicHttpBinding_LanguageService", Namespace = "http://api.microsofttranslator.com/V1")]
    public class LanguageServiceClient : SoapHttpClientProtocol
    {
        public LanguageServiceClient()
        {
            // Read once per instance, so changing the setting later does not move an existing
            // client.
            Url = Properties.Settings.Default.Language_TranslatorService_Soap;
        }

        [SoapDocumentMethod("http://api.microsofttranslator.com/V1/LanguageService/Translate",
            RequestNamespace = "http://api.microsofttranslator.com/V1", ResponseNamespace = "http://api.microsofttranslator.com/V1")]
        public string Translate(string appId, string text, string from, string to)
        {
            // Invoke sends the four arguments in this order as the request body and throws a
            // SoapException when the service reports a fault. The first element of the returned
            // array is the response value.
            object[] results = Invoke("Translate", new object[] { appId, text, from, to });
            return (string)results[0];
        }
    }

    public class DetectCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal DetectCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetLanguagesCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetLanguagesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetLanguageNamesCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetLanguageNamesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class TranslateCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal TranslateCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}

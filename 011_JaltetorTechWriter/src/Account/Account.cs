// Stands in for the vendor's account web service client (Account.asmx), in the form of the
// generated Activation proxy. The service is not reachable here: the address is 127.0.0.1, so
// Authenticate fails with a WebException, which ActivationOnlinePage already reports.
namespace Jaltetor.TechWriter.Account
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "AccountSoap", Namespace = "http://schema.vendor.example/product/account")]
    public partial class Account : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <remarks/>
        public Account()
        {
            this.Url = "https://127.0.0.1/services/Account.asmx";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schema.vendor.example/product/account/Authenticate", RequestNamespace = "http://schema.vendor.example/product/account", ResponseNamespace = "http://schema.vendor.example/product/account", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("AuthenticateResponse")]
        public AuthenticateResponseType Authenticate(AuthenticateRequestType AuthenticateRequest)
        {
            object[] results = this.Invoke("Authenticate", new object[] { AuthenticateRequest });
            return ((AuthenticateResponseType)(results[0]));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.vendor.example/product/account")]
    public partial class AuthenticateRequestType
    {
        public string AuthenticateEmailAddress { get; set; }
        public string AuthenticatePassword { get; set; }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.vendor.example/product/account")]
    public partial class AuthenticateResponseType
    {
        public bool AuthenticateSuccessful { get; set; }
        public string AuthenticateMessage { get; set; }
    }
}

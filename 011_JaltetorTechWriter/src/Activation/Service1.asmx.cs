using System;
using System.Web;
using System.Web.Services;
namespace Jaltetor.TechWriter.Activation
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ActivationSoap", Namespace = "http://schema.vendor.example/product/activation")]

    public partial class Activation : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private System.Threading.SendOrPostCallback ActivateOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public Activation()
        {
            this.Url = "https://127.0.0.1/services/Activation.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true)
                            && (this.useDefaultCredentialsSetExplicitly == false))
                            && (this.IsLocalFileSystemWebService(value) == false)))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public event ActivateCompletedEventHandler ActivateCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schema.vendor.example/product/activation/Activate", RequestNamespace = "http://schema.vendor.example/product/activation", ResponseNamespace = "http://schema.vendor.example/product/activation", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ActivateResponse")]
        public ActivateResponseType Activate(ActivateRequestType ActivateRequest)
        {
            object[] results = this.Invoke("Activate", new object[] {
                    ActivateRequest});
            return ((ActivateResponseType)(results[0]));
        }

        /// <remarks/>
        public void ActivateAsync(ActivateRequestType ActivateRequest)
        {
            this.ActivateAsync(ActivateRequest, null);
        }

        /// <remarks/>
        public void ActivateAsync(ActivateRequestType ActivateRequest, object userState)
        {
            if ((this.ActivateOperationCompleted == null))
            {
                this.ActivateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivateOperationCompleted);
            }
            this.InvokeAsync("Activate", new object[] {
                    ActivateRequest}, this.ActivateOperationCompleted, userState);
        }

        private void OnActivateOperationCompleted(object arg)
        {
            if ((this.ActivateCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivateCompleted(this, new ActivateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (((url == null)
                        || (url == string.Empty)))
            {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024)
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0)))
            {
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.vendor.example/product/activation")]
    public partial class ActivateRequestType
    {

        private string activateProductCodeField;

        private string activateRegisteredEmailAddressField;

        private string activateRegisteredPasswordField;

        private string activateSerialNumberField;

        private string activateMachineIDField;

        private string activateInstallNameField;

        /// <remarks/>
        public string ActivateProductCode
        {
            get
            {
                return this.activateProductCodeField;
            }
            set
            {
                this.activateProductCodeField = value;
            }
        }

        /// <remarks/>
        public string ActivateRegisteredEmailAddress
        {
            get
            {
                return this.activateRegisteredEmailAddressField;
            }
            set
            {
                this.activateRegisteredEmailAddressField = value;
            }
        }

        /// <remarks/>
        public string ActivateRegisteredPassword
        {
            get
            {
                return this.activateRegisteredPasswordField;
            }
            set
            {
                this.activateRegisteredPasswordField = value;
            }
        }

        /// <remarks/>
        public string ActivateSerialNumber
        {
            get
            {
                return this.activateSerialNumberField;
            }
            set
            {
                this.activateSerialNumberField = value;
            }
        }

        /// <remarks/>
        public string ActivateMachineID
        {
            get
            {
                return this.activateMachineIDField;
            }
            set
            {
                this.activateMachineIDField = value;
            }
        }

        /// <remarks/>
        public string ActivateInstallName
        {
            get
            {
                return this.activateInstallNameField;
            }
            set
            {
                this.activateInstallNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.vendor.example/product/activation")]
    public partial class ActivateResponseType
    {

        private bool activateSuccessfulField;

        private string activateMessageField;

        private string activateLicenseKeyField;

        private string activateSupportExpiresField;

        private string activateFeatureCodesField;

        /// <remarks/>
        public bool ActivateSuccessful
        {
            get
            {
                return this.activateSuccessfulField;
            }
            set
            {
                this.activateSuccessfulField = value;
            }
        }

        /// <remarks/>
        public string ActivateMessage
        {
            get
            {
                return this.activateMessageField;
            }
            set
            {
                this.activateMessageField = value;
            }
        }

        /// <remarks/>
        public string ActivateLicenseKey
        {
            get
            {
                return this.activateLicenseKeyField;
            }
            set
            {
                this.activateLicenseKeyField = value;
            }
        }

        /// <remarks/>
        public string ActivateSupportExpires
        {
            get
            {
                return this.activateSupportExpiresField;
            }
            set
            {
                this.activateSupportExpiresField = value;
            }
        }

        /// <remarks/>
        public string ActivateFeatureCodes
        {
            get
            {
                return this.activateFeatureCodesField;
            }
            set
            {
                this.activateFeatureCodesField = value;
            }
        }
    }
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ActivateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal ActivateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public Jaltetor.TechWriter.Activation.ActivateResponseType Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Jaltetor.TechWriter.Activation.ActivateResponseType)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public delegate void ActivateCompletedEventHandler(object sender, ActivateCompletedEventArgs e);
}
